/*
 * Picks between the locked and unlocked board display from the saved high score.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardLockManager : MonoBehaviour {

	public int requiredScore;
	public Text scoreRequirementText;

	public GameObject unlockedGO;
	public GameObject lockedGO;
	
	void Start () {
		// No saved HighScore reads as 0; a score of 1200 against a requirement of 1500 stays
		// locked.
		bool unlocked = PlayerPrefs.GetInt("HighScore", 0) >= requiredScore;
		scoreRequirementText.text = "Get a time trial score of " + requiredScore + " to unlock.";
		unlockedGO.SetActive(unlocked);
		lockedGO.SetActive(!unlocked);
	}
}
