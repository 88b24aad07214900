/*
 * Opens the social platform's leaderboard screen when invoked, with no sign-in check.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowLeaderboardsButton : MonoBehaviour {

    public void ShowLeaderboards() {
        Social.ShowLeaderboardUI();
    }
}
