/*
 * In free skate only, shows an ad break on a bail once adFrequency seconds have passed since start
 * or since the last break. The break fades an overlay in, shows the ad, waits for it to finish and
 * fades back out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class FreeskateAdShower : MonoBehaviour {

	public CanvasGroup advertisementBreakCanvasGroup;

	private float nextAdShowTime;
	public float adFrequency = 120;

	void Start () {

		// Gamemode 0 is the value the mode chooser stores for free skate; any other mode disables
		// this component.
		if (PlayerPrefs.GetInt("Gamemode") != 0) {
			enabled = false;
			return;
		}

		nextAdShowTime = Time.time + adFrequency;

		FindObjectOfType<TrickUIManager>().onBail += HandleBail;
	}

	void OnDisable () {
		TrickUIManager trickUIManager = FindObjectOfType<TrickUIManager>();
		if (trickUIManager) {
			trickUIManager.onBail -= HandleBail;
		}
	}

	void HandleBail ()
	{
		if (Time.time >= nextAdShowTime) {
			StartCoroutine(AdvertisementBreak());

			nextAdShowTime = Time.time + adFrequency;
		}
	}

	IEnumerator AdvertisementBreak () {

		while (advertisementBreakCanvasGroup.alpha < 1) {
			// Alpha rises by 2 per second, so a full fade takes about half a second.
			advertisementBreakCanvasGroup.alpha = Mathf.Clamp01(advertisementBreakCanvasGroup.alpha + Time.deltaTime*2);
			yield return null;
		}

		Advertisement.Show();

		yield return new WaitForSeconds(1);

		UnityEngine.Analytics.Analytics.CustomEvent("ShowedFreeSkateAd");

		while (Advertisement.isShowing) yield return null;

		while (advertisementBreakCanvasGroup.alpha > 0) {
			advertisementBreakCanvasGroup.alpha = Mathf.Clamp01(advertisementBreakCanvasGroup.alpha - Time.deltaTime*2);
			yield return null;
		}

		yield break;
	}
}
