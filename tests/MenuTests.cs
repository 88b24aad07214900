/*
 * Drives the menu scenes through Game.Start and the Player helpers, which feed input lines such as
 * clicks, key presses and waits, and returns everything printed. The tests check the screen text,
 * Social.Active, PlayerPrefs and SignInManager.isSignedIn. Game.Start is called again whenever a
 * test needs another platform or starting point. Choices made before a reload, such as the
 * remembered sign-in or a saved PlayerPrefs value, are what the later assertions check.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;
using static Player;

/// <summary>The menu jobs, played through the example's scenes and input.</summary>
public class MenuTests {
	/// <summary>
	/// Most tests run as Android; the web and Tizen cases pass their own platform because
	/// GooglePlayLink, MoreGames and Quit appear only on some platforms.
	/// </summary>
	const RuntimePlatform Android = RuntimePlatform.Android;

	[Fact]
	public void SplashLoadsTheNextSceneAndStartsPlayGames () {
		// Without a second argument the game starts at the splash, which activates Play Games and
		// then shows the SignIn scene.
		string screen = Game.Start(Android);
		Assert.Contains("PlayGamesPlatform activated", screen);
		Assert.Contains("== SignIn", screen);
		Assert.IsType<PlayGamesPlatform>(Social.Active);
	}

	[Fact]
	public void SignInIsRememberedAndSignsInByItself () {
		Game.Start(Android);
		// Ticking RememberChoice before signing in is what lets the later reload of SignIn skip
		// the buttons.
		Assert.Contains("== MainMenu", Do("click RememberChoice", "click SignInButtons.SignIn"));
		Assert.True(SignInManager.isSignedIn);
		// Clearing the flag by hand makes the next assertion prove that reloading SignIn signed in
		// again, rather than keeping the earlier state.
		SignInManager.isSignedIn = false;
		Assert.Contains("== MainMenu", Load("SignIn"));
		Assert.True(SignInManager.isSignedIn);
	}

	[Fact]
	public void FailedSignInBringsTheButtonsBack () {
		// Started with 1, the SignIn click reports a failure, so the screen must show the sign-in
		// buttons again and no loading panel.
		Game.Start(Android, 1);
		string screen = Do("click SignInButtons.SignIn");
		Assert.Contains("sign-in failed", screen);
		Assert.Contains("[SignInButtons]", screen);
		Assert.DoesNotContain("[Loading]", screen);
		Assert.False(SignInManager.isSignedIn);
	}

	[Fact]
	public void SkipIsRememberedAndSkipsByItself () {
		Game.Start(Android);
		Assert.Contains("== MainMenu", Do("click RememberChoice", "click SignInButtons.Skip"));
		// With the skip remembered, reloading SignIn goes straight on to MainMenu and leaves
		// isSignedIn false.
		Assert.Contains("== MainMenu", Load("SignIn"));
		Assert.False(SignInManager.isSignedIn);
	}

	[Fact]
	public void FreeSkateAndTimeTrialWaitForTheTutorial () {
		// Started with 2, the game shows MainMenu before the tutorial is done, so the lock is
		// shown and the two mode clicks leave the scene unchanged.
		Assert.Contains("[TutorialLock]", Game.Start(Android, 2));
		Assert.Contains("== MainMenu", Do("click Modes.StartTimeTrial", "click Modes.StartFreeSkate"));
		Assert.Contains("== Tutorial", Do("click Modes.StartTutorial"));
		// With DidTutorial at 1 the reloaded MainMenu has no lock, and the mode buttons save
		// Gamemode as 1 for time trial and 0 for free skate before opening ChooseBoard.
		PlayerPrefs.SetInt("DidTutorial", 1);
		Assert.DoesNotContain("[TutorialLock]", Load("MainMenu"));
		Assert.Contains("== ChooseBoard", Do("click Modes.StartTimeTrial"));
		Assert.Equal(1, PlayerPrefs.GetInt("Gamemode"));
		// Reload so the free skate click comes from MainMenu again, not from ChooseBoard.
		Load("MainMenu");
		Assert.Contains("== ChooseBoard", Do("click Modes.StartFreeSkate"));
		Assert.Equal(0, PlayerPrefs.GetInt("Gamemode"));
	}

	[Fact]
	public void MuteTogglesAreKeptAcrossVisits () {
		Game.Start(Android, 2);
		// The line gives the sound level, then the music level: muting all takes sound to 0 while
		// music stays at 0.5, and muting music takes it to 0 as well.
		Assert.Contains("sound 0, music 0.5", Do("click MuteAllAudio.ToggleValueChanged"));
		Assert.Contains("sound 0, music 0", Do("click MuteMusic.ToggleValueChanged"));
		string screen = Load("MainMenu");
		Assert.Contains("MuteAllAudio [x]", screen);
		Assert.Contains("MuteMusic [x]", screen);
		// The newline keeps "music 0" from matching "music 0.5", so both levels must come back at
		// 0 after the reload.
		Assert.Contains("sound 0, music 0\n", screen);
		Assert.Contains("sound 1, music 0.5", Do("click MuteAllAudio.ToggleValueChanged", "click MuteMusic.ToggleValueChanged"));
	}

	[Fact]
	public void AchievementsAndLeaderboardsOpenOnceSignedIn () {
		// Before sign-in the Achievements button is absent; after restarting and signing in it
		// shows, and both buttons print their lists.
		Assert.DoesNotContain("<Achievements>", Game.Start(Android, 2));
		Game.Start(Android);
		Assert.Contains("<Achievements>", Do("click SignInButtons.SignIn"));
		Assert.Contains("Achievements: ", Do("click Achievements.ShowAchievementsUI"));
		Assert.Contains("Leaderboards: ", Do("click Leaderboards.ShowLeaderboards"));
	}

	[Fact]
	public void GooglePlayLinkOnTheWebAndTheSequelLink () {
		Assert.DoesNotContain("<GooglePlayLink>", Game.Start(Android, 2));
		// On Android only the sequel link is shown and it opens a market URL; on WebGL the Google
		// Play button opens its page through ExternalEval instead.
		Assert.Contains("OpenURL market://details?id=com.melvalor.swipeskate2", Do("click SequelLink.Clicked"));
		Game.Start(RuntimePlatform.WebGLPlayer, 2);
		Assert.Contains("ExternalEval window.open(\"https://play.google.com/store/apps/details?id=com.example.zombrawl\")", Do("click GooglePlayLink.OpenGooglePlayLink"));
	}

	[Fact]
	public void MoreGamesOnTizenOpensTheStoreAndGoesBack () {
		Assert.DoesNotContain("<MoreGames>", Game.Start(Android, 2));
		// On Tizen the MoreGames button leads to its own scene, a game button there opens the
		// store, and Back returns to SignIn.
		Game.Start(RuntimePlatform.TizenPlayer, 2);
		Assert.Contains("== MoreGamesScene", Do("click MoreGames.ButtonClicked"));
		Assert.Contains("OpenURL tizenstore://SellerApps/000000012345", Do("click Game1.ButtonClicked"));
		Assert.Contains("== SignIn", Do("click Back.ButtonClicked"));
	}

	[Fact]
	public void QuitOnMobileAndWithEscape () {
		// On WebGL there is no Quit button and Escape prints nothing; on Android both quit, which
		// Host.quit records.
		Assert.DoesNotContain("<Quit>", Game.Start(RuntimePlatform.WebGLPlayer, 2));
		Assert.DoesNotContain("Quit", Do("key Escape"));
		Assert.Contains("<Quit>", Game.Start(Android, 2));
		Assert.Contains("Quit", Do("key Escape"));
		Assert.True(Host.quit);
	}

	[Fact]
	public void BoardChoiceStaysWithinTheSixBoards () {
		// Board choice starts at index 0 with Prev hidden. Five Next clicks reach index 5, where
		// Next hides, and five Prev clicks bring it back to 0.
		string screen = Game.Start(Android, 3);
		Assert.DoesNotContain("<Prev>", screen);
		for (int i = 0; i < 5; i++) screen = Do("click Next");
		Assert.DoesNotContain("<Next>", screen);
		Assert.Contains("<Prev>", screen);
		Assert.Equal(5, Object.FindObjectOfType<BoardSelectManager>().curBoardIndex);
		// After the wait the camera has settled at the position it uses to view board 5.
		Do("wait 10");
		Assert.Equal(new Vector3(20, 0, -2.5f), Camera.main.transform.position);
		for (int i = 0; i < 5; i++) screen = Do("click Prev");
		Assert.DoesNotContain("<Prev>", screen);
		Assert.Equal(0, Object.FindObjectOfType<BoardSelectManager>().curBoardIndex);
		Assert.Contains("== MainMenu", Do("click Back.LoadScene"));
	}

	[Fact]
	public void BoardsUnlockByTheHighScore () {
		Game.Start(Android, 3);
		// A high score of 100000 unlocks board 2 but not board 3, which asks for 200000. Clicking
		// board 3 fails because it has no unlocked button on screen; board 2 starts play and saves
		// SelectedBoard as 2.
		PlayerPrefs.SetInt("HighScore", 100000);
		string screen = Load("ChooseBoard");
		Assert.Contains("<Board2Unlocked>", screen);
		Assert.Contains("<Board3Locked>", screen);
		Assert.DoesNotContain("<Board2Locked>", screen);
		Assert.Contains("Board3Requirement: Get a time trial score of 200000 to unlock.", screen);
		screen = Do("click Board3Unlocked");
		Assert.Contains("No button Board3Unlocked on the screen", screen);
		Assert.Contains("== ChooseBoard", screen);
		Assert.Contains("== PlayScene", Do("click Board2Unlocked"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedBoard"));
	}
}
