/*
 * Sets up Google Play Games with a default configuration on start; initializing comes before
 * Activate, which makes it the active social platform.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class GooglePlayServicesInitializer : MonoBehaviour {

	void Start () {

		// Activate the Google Play Games platform
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
	}
}
