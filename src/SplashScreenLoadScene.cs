using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SplashScreenLoadScene : MonoBehaviour {

	bool setTrigger;

	public void DoNextScene () {
		StartCoroutine(LoadNextScene());
	}
	
	/// <summary>
	/// Sets the DoSplash trigger once, on the first frame; this object needs an Animator.
	/// </summary>
	void Update () {
		if (setTrigger) {
			return;
		}
		
		gameObject.GetComponent<Animator>().SetTrigger("DoSplash");
		setTrigger = true;
	}

	IEnumerator LoadNextScene () {

		while (true) {
			
			// If we can load the next level, load it.

			if (Application.CanStreamedLevelBeLoaded(SceneManager.GetActiveScene().buildIndex + 1)) {
				SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
				yield break;
			}

			// If we can't load the next level, just wait and check again next frame.

			yield return null;
		}
	}
}
