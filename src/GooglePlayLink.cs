/*
 * Button handler that opens the store page in a new browser window through page script; hidden on
 * mobile platforms.
 */
using UnityEngine;

public class GooglePlayLink : MonoBehaviour {

	public string linkURL = "https://play.google.com/store/apps/details?id=com.example.zombrawl";

	void Start () {
		if (Application.isMobilePlatform) {
			gameObject.SetActive(false);
		}
	}

	public void OpenGooglePlayLink () {
		Application.ExternalEval("window.open(\"" + linkURL + "\")");
	}
}
