/*
 * Hidden at start unless signed in; when invoked, it opens the social platform's achievements
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowAchievementsButton : MonoBehaviour {

	void Start () {
        if (!SignInManager.isSignedIn)
            gameObject.SetActive(false);
	}

    public void ShowAchievementsUI() {
        Social.ShowAchievementsUI();
    }
}
