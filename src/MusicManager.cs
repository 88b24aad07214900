/*
 * Sets this object's audio source to half volume, or to silence when MuteMusic is 1; runs on Awake
 * and whenever the music toggle changes.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	private AudioSource audioSource;

	void Awake () {
		audioSource = gameObject.GetComponent<AudioSource>();
		UpdateMute();
	}

	public void UpdateMute () {
		bool muteMusic = PlayerPrefs.GetInt("MuteMusic", 0) == 1;
		audioSource.volume = muteMusic ? 0 : 0.5f;
	}
}
