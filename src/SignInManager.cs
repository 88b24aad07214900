/*
 * Drives the sign-in screen: signing in or skipping both lead to the main menu, and a remembered
 * choice is replayed at start. During authentication the options are hidden behind a loader until
 * a failure restores them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SignInManager : MonoBehaviour {

    /// <summary>
    /// Static so later scenes can read it; it is set only when authentication succeeds.
    /// </summary>
    public static bool isSignedIn = false;

    public Toggle rememberSelectionToggle;

    public CanvasGroup disableCanvasGroup;
    public CanvasGroup showCanvasGroup;

	private void Start () {
        // 0 asks, 1 signs in, 2 skips.
        int rememberSelectionMode = PlayerPrefs.GetInt("RememberSignInMode", 0);
        if (rememberSelectionMode == 1) {
            SignIn();
        }
        else if(rememberSelectionMode == 2) { // declined
            Skip();
        }
	}
	
    public void SignIn() {
        #region INDICATE
        disableCanvasGroup.interactable = disableCanvasGroup.blocksRaycasts = false;
        disableCanvasGroup.alpha = 0f;
        showCanvasGroup.alpha = 1f;
        #endregion

        Social.localUser.Authenticate((bool success) => { 
            if(success) {
                isSignedIn = true;
                SceneManager.LoadScene("MainMenu");
            }
            else {
                showCanvasGroup.alpha = 0f; // hide loader
                disableCanvasGroup.interactable = disableCanvasGroup.blocksRaycasts = true;
                disableCanvasGroup.alpha = 1f;
            }
        });

        // Saved before authentication finishes, so the choice is remembered even if sign-in fails.
        if(rememberSelectionToggle.isOn) {
            PlayerPrefs.SetInt("RememberSignInMode", 1); // accepted
        }
    }

    public void Skip() {
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);

        if(rememberSelectionToggle.isOn) {
            PlayerPrefs.SetInt("RememberSignInMode", 2); // declined
        }
    }
}
