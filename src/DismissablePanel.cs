/*
 * Fades a CanvasGroup in or out over half a second and toggles whether it takes input; each call
 * stops any running fade, so the new one starts from the current alpha.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CanvasGroup))]
public class DismissablePanel : MonoBehaviour {

	public bool showOnStart;
	public bool isShown;
	CanvasGroup canvasGroup;

	void Start () {
		canvasGroup = gameObject.GetComponent<CanvasGroup>();

		if (showOnStart) {
			BringIn();
		} else {
			Dismiss();
		}
	}

	public void BringIn () {
		canvasGroup.interactable = canvasGroup.blocksRaycasts = true;
		StopAllCoroutines();
		StartCoroutine(DoFade(1, 0.5f));
		isShown = true;
	}

	IEnumerator DoFade (float targetAlpha, float fadeTime) {

		float startAlpha = canvasGroup.alpha;

		// Unscaled time keeps the fade running while game time is paused.
		float startTime = Time.unscaledTime;
		float endTime = startTime + fadeTime;

		while (Time.unscaledTime < endTime) {

			// t becomes the elapsed fraction: with fadeTime 0.5 and 0.3 s left, t is 1 - 0.6 =
			// 0.4.
			float t = endTime - Time.unscaledTime;
			t /= fadeTime;
			t = 1-t;

			canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, t);

			yield return null;

		}

		canvasGroup.alpha = targetAlpha;
	}

	public void Dismiss () {
		canvasGroup.interactable = canvasGroup.blocksRaycasts = false;
		StopAllCoroutines();
		StartCoroutine(DoFade(0, 0.5f));
		isShown = false;
	}
}
