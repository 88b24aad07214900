using UnityEngine;

/// <summary>
/// Hands stats to the Kongregate API of the web page that hosts the game.
/// </summary>
public class KongregateAPIBehaviour : MonoBehaviour {

	public static KongregateAPIBehaviour instance;

	void Awake () {
		instance = this;
	}

	public void SubmitStat (string statName, int value) {
		// Runs kongregate.stats.submit(statName, value) in the hosting page.
		Application.ExternalCall("kongregate.stats.submit", statName, value);
	}
}
