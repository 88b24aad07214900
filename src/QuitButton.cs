using UnityEngine;
using UnityEngine.UI;

public class QuitButton : MonoBehaviour {

	void Start () {
        if (!Application.isMobilePlatform) { // only shown on mobile platforms
            gameObject.SetActive(false);
        }
	}

    #region QUIT
    public void DoQuit() {
        Application.Quit();
    }
	#endregion

    #region LISTEN
    private void Update () {
        if ( Input.GetKeyDown(KeyCode.Escape) ) { // back button on Android should quit game
            DoQuit();
        }
	}
    #endregion
}
