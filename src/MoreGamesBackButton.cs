/*
 * Returns to the scene at build index 1 when the button is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoreGamesBackButton : MonoBehaviour {

	public void ButtonClicked () {
		SceneManager.LoadScene(1);
	}
}
