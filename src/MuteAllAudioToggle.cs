/*
 * Mirrors the saved MuteAllAudio setting in a UI toggle and applies it through the global listener
 * volume, both at start and on each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteAllAudioToggle : MonoBehaviour {

	private Toggle toggle;

	void Start () {
		toggle = gameObject.GetComponent<Toggle>();
		toggle.isOn = PlayerPrefs.GetInt("MuteAllAudio", 0) == 1;
		AudioListener.volume = toggle.isOn ? 0 : 1;
	}

	public void ToggleValueChanged () {
		if (toggle.isOn) {
			PlayerPrefs.SetInt("MuteAllAudio", 1);
		} else {
			PlayerPrefs.SetInt("MuteAllAudio", 0);
		}

		AudioListener.volume = toggle.isOn ? 0 : 1;
	}
}
