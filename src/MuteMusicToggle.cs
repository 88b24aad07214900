/*
 * Saves the MuteMusic toggle state and has every MusicManager in the scene reapply its volume.
 * Start only restores the toggle, since each MusicManager applies the setting itself on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteMusicToggle : MonoBehaviour {

	private Toggle toggle;

	void Start () {
		toggle = gameObject.GetComponent<Toggle>();
		toggle.isOn = PlayerPrefs.GetInt("MuteMusic", 0) == 1;
	}

	public void ToggleValueChanged () {
		if (toggle.isOn) {
			PlayerPrefs.SetInt("MuteMusic", 1);
		} else {
			PlayerPrefs.SetInt("MuteMusic", 0);
		}

		MusicManager[] musicManagers = FindObjectsOfType<MusicManager>();

		foreach (var musicManager in musicManagers) {
			musicManager.UpdateMute();
		}
	}
}
