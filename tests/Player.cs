using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Plays input lines through the example, as a player would.</summary>
static class Player {
	public const string Kick = "swipe 400 100 400 300 0.2", KickBack = "swipe 400 300 400 100 0.2";
	public const string Ollie = "swipe 400 246 400 400 0.15", Flip = "swipe 400 246 550 246 0.1", HalfFlip = "swipe 400 246 480 246 0.1";

	/// <summary>Plays the lines and returns all that they printed.</summary>
	public static string Do (params string[] lines) {
		string printed = "";
		foreach (var line in lines) printed += Game.Do(line);
		return printed;
	}

	public static string Load (string scene) {
		SceneManager.LoadScene(scene);
		return Game.Do("wait 0.02");
	}

	/// <summary>From the splash to the PlayScene on a board, in free skate or time trial, and the
	/// countdown's tap. A board above 0 is unlocked by a saved high score.</summary>
	public static string Play (int board = 0, bool timeTrial = false, bool signIn = false, bool go = true) {
		Game.Start(RuntimePlatform.Android);
		PlayerPrefs.SetInt("DidTutorial", 1);
		if (board > 0) PlayerPrefs.SetInt("HighScore", 500000);
		Do(signIn ? "click SignInButtons.SignIn" : "click SignInButtons.Skip", timeTrial ? "click Modes.StartTimeTrial" : "click Modes.StartFreeSkate");
		for (int i = 0; i < board; i++) Do("click Next");
		string screen = Do("click Board" + board + "Unlocked");
		return go ? Do("tap 400 100") : screen;
	}

	public static T Find<T> () where T : Object => Object.FindObjectOfType<T>();

	public static Rigidbody Body => Find<Skateboard>().GetComponent<Rigidbody>();

	public static float Tilt => Vector3.Angle(Vector3.up, Body.transform.up);
}
