/*
 * Opens the more-games scene; the button removes itself on every platform except Tizen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoreGamesMoreGamesButton : MonoBehaviour {

	void Start () {
		if (Application.platform != RuntimePlatform.TizenPlayer) gameObject.SetActive(false);
	}

	public void ButtonClicked () {
		SceneManager.LoadScene("MoreGamesScene");
	}
}
