/*
 * Gates the free skate and time trial buttons behind a finished tutorial, covering them with a
 * blocking overlay until DidTutorial is set, and records the chosen mode before opening board
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModeChooser : MonoBehaviour {

	public CanvasGroup tutorialLockGroup;

	void Start () {
		if (PlayerPrefs.GetInt("DidTutorial", 0) == 0) {
			tutorialLockGroup.alpha = 1;
			tutorialLockGroup.blocksRaycasts = tutorialLockGroup.interactable = true;
		} else {
			tutorialLockGroup.alpha = 0;
			tutorialLockGroup.blocksRaycasts = tutorialLockGroup.interactable = false;
		}
	}

	public void StartTutorial () {
		SceneManager.LoadScene("Tutorial");
	}

	public void StartFreeSkate () {
		if (PlayerPrefs.GetInt("DidTutorial", 0) == 0) {
			return;
		}
		PlayerPrefs.SetInt("Gamemode", 0);
		SceneManager.LoadScene("ChooseBoard");
	}

	public void StartTimeTrial () {
		if (PlayerPrefs.GetInt("DidTutorial", 0) == 0) {
			return;
		}
		// Gamemode 1 marks time trial, while 0 marks free skate.
		PlayerPrefs.SetInt("Gamemode", 1);
		SceneManager.LoadScene("ChooseBoard");
	}
}
