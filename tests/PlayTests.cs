/*
 * Plays whole sessions of the PlayScene and the Tutorial through Player.Play, which goes from the
 * splash to a chosen board. The tests then send swipes, taps and waits that advance game time, and
 * assert on the skateboard's Rigidbody, its Tilt from upright, found components, PlayerPrefs and
 * the printed screen. Kick and KickBack are opposite vertical drags low on the screen. Ollie drags
 * upward from the board's height, and Flip and HalfFlip drag sideways there, HalfFlip by 80 pixels
 * instead of 150. Speeds and angles are checked in ranges because they come out of the physics
 * steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Player;

/// <summary>The play jobs, played with taps and swipes through the example's PlayScene and Tutorial.</summary>
public class PlayTests {

	[Fact]
	public void TheFirstTapStartsTheCountdownThatResumesTime () {
		// Passing go: false stops before the countdown tap, so time stays at scale 0 until the
		// tap.
		Play(go: false);
		Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Do("tap 400 100");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void KicksPushUpToTheCapAndBrakeAgainstTheMotion () {
		Play();
		// One kick gives about 5 along z, but three give only about 10, so speed is capped there.
		// A kick back from rest gives about -5, and a kick forward then cancels it to nearly 0.
		Do(Kick);
		Assert.InRange(Body.velocity.z, 5, 5.5f);
		Do(Kick, Kick);
		Assert.InRange(Body.velocity.z, 10, 10.5f);
		Play();
		Do(KickBack);
		Assert.InRange(Body.velocity.z, -5.5f, -5);
		Do(Kick);
		Assert.InRange(Body.velocity.magnitude, 0, 0.1f);
	}

	[Fact]
	public void HoldingTheBoardAndDraggingSidewaysTurnsIt () {
		Play();
		// After a second of rolling, a half-second sideways drag at the board's height turns its
		// heading by 10 to 60 degrees and gives it sideways speed.
		Do(Kick, "wait 1", "swipe 400 246 700 246 0.5");
		Assert.InRange(Body.transform.rotation.eulerAngles.y, 10, 60);
		Assert.True(Body.velocity.x > 1);
	}

	[Fact]
	public void SwipingUpOnTheGroundedBoardJumps () {
		Play();
		Do(Ollie, "wait 0.3");
		Assert.True(Body.transform.position.y > 1);
	}

	[Fact]
	public void SwipingOnTheBoardInTheAirSpinsIt () {
		Play();
		// A flip swipe while airborne spins the board, and 0.3 s later it is more than 90 degrees
		// from upright.
		Do(Ollie, "wait 0.3", Flip);
		Assert.True(Body.angularVelocity.magnitude > 5);
		Do("wait 0.3");
		Assert.True(Tilt > 90);
	}

	[Theory]
	[InlineData(0, 1, 1, false)]
	[InlineData(1, 1, 1, true)]
	[InlineData(2, 1.5f, 1, false)]
	[InlineData(3, 1, 1.5f, false)]
	[InlineData(5, 1.5f, 1.5f, true)]
	public void BoardsPushJumpAndRightThemselvesByTheirBonuses (int board, float push, float jump, bool rights) {
		// Speeds are divided by 5.21 and 5.73, the board 0 kick and ollie speeds, so board 2
		// pushing 1.5 times means about 7.8 along z. After a half flip, rights holds when the
		// board ends within 110 degrees of upright.
		Play(board);
		Do(Kick);
		Assert.InRange(Body.velocity.z / 5.21f, push - 0.05f, push + 0.05f);
		Do(Ollie);
		Assert.InRange(Body.velocity.y / 5.73f, jump - 0.05f, jump + 0.05f);
		Do("wait 0.3", HalfFlip, "wait 0.6");
		Assert.Equal(rights, Tilt < 110);
	}

	[Fact]
	public void ABoardLyingUpsideDownIsResetAndItsTrickLost () {
		Play();
		// A half flip leaves the board more than 135 degrees from upright and clears the trick
		// score text. Two seconds later the board is upright again with under 100 points, so the
		// trick was not counted.
		Do(Ollie, "wait 0.3", HalfFlip, "wait 0.9");
		Assert.True(Tilt > 135);
		Assert.Equal("", Find<TrickUIManager>().scoreValueText.text);
		Do("wait 2");
		Assert.True(Tilt < 10);
		Assert.True(Find<ScoreManager>().curScore < 100);
	}

	[Fact]
	public void TheBoardGrindsTheRailForPointsAndLeavesIt () {
		Play();
		// Within two seconds of the kick the board is on a rail, held by a HingeJoint and gaining
		// points. 1.5 s later the joint is gone and the board leaves faster than a single kick's
		// 5.5.
		Do(Kick, "wait 2");
		Assert.True(Find<HingeJoint>());
		Assert.True(Find<ScoreManager>().curScore > 0);
		Do("wait 1.5");
		Assert.False(Find<HingeJoint>());
		Assert.True(Body.velocity.z > 5.5f);
	}

	[Fact]
	public void TheCameraFollowsTheBoardAndItsHeading () {
		Play();
		var rig = Find<CameraSkateboardFollow>().transform;
		// The rig starts turned 180 degrees. During the grind followBehind is off, yet the rig
		// still sits on the board and faces its heading flattened onto the ground, within one
		// degree.
		Assert.Equal(180, rig.rotation.eulerAngles.y, 0.1f);
		Do(Kick, "wait 2");
		Assert.False(Find<CameraSkateboardFollow>().followBehind);
		Assert.Equal(Body.transform.position, rig.position);
		Vector3 heading = Body.transform.forward;
		Assert.Equal(0, Vector3.Angle(new Vector3(heading.x, 0, heading.z), rig.forward), 1);
	}

	[Fact]
	public void LandedTricksScoreTimesTheComboAndABailResetsIt () {
		Play(timeTrial: true);
		var tricks = Find<TrickUIManager>();
		bool bailed = false;
		// Recording bails lets the run prove that none happens until the deliberate half flip.
		tricks.onBail += () => bailed = true;
		Do(Ollie, "wait 0.3", Flip);
		string before = tricks.scoreValueText.text;
		Do("wait 0.3");
		// The shown trick score grows while the flip is still spinning.
		Assert.True(int.Parse(tricks.scoreValueText.text) > int.Parse(before));
		Do("wait 1");
		int first = Find<ScoreManager>().curScore;
		Assert.True(first >= 500);
		// The first trick scored at least 500 at X1. The second, inside the combo, shows X2 and
		// adds over 1000, and after the bail the next ollie shows X1 again.
		Assert.Contains("TrickCombo: X2", Do("wait 2", Ollie, "wait 0.3", Flip));
		Do("wait 1.3");
		Assert.True(Find<ScoreManager>().curScore - first > 1000);
		Assert.False(bailed);
		Do("wait 2", Ollie, "wait 0.3", HalfFlip, "wait 0.9");
		Assert.True(bailed);
		Assert.Contains("TrickCombo: X1", Do("wait 2", Ollie, "wait 0.3"));
	}

	[Fact]
	public void ScoresSumInTimeTrialKeepTheBestInFreeSkateAndAreReported () {
		Play(signIn: true);
		// In free skate curScore keeps the best single value, 700 of 700 and 300, and highCombo
		// keeps the better of 3 and 2. Combo 2 is not submitted after 3, and exactly three Play
		// Games events are printed. In time trial the two scores sum to 1000 and no events are
		// printed.
		string printed = Do("click Score.AddScore 700", "click Score.AddScore 300", "click Score.AchievedCombo 3", "click Score.AchievedCombo 2");
		Assert.Equal(700, Find<ScoreManager>().curScore);
		Assert.Equal(3, Find<ScoreManager>().highCombo);
		Assert.Contains("ExternalCall kongregate.stats.submit(BestSingleTrick, 300)", printed);
		Assert.Contains("ExternalCall kongregate.stats.submit(BestComboMultiplier, 3)", printed);
		Assert.DoesNotContain("BestComboMultiplier, 2", printed);
		Assert.Equal(3, printed.Split("PlayGamesPlatform: event").Length - 1);
		Play(timeTrial: true);
		Assert.DoesNotContain("PlayGamesPlatform: event", Do("click Score.AddScore 700", "click Score.AddScore 300"));
		Assert.Equal(1000, Find<ScoreManager>().curScore);
	}

	[Fact]
	public void ALandedTrickIncrementsTheGameEventsWhenSignedIn () {
		Play(signIn: true);
		Do(Ollie, "wait 0.3", Flip, "wait 1.3");
		var counts = GooglePlayGames.PlayGamesPlatform.Instance.events.counts;
		// Signed in, the landed flip's score becomes the best-single-trick event count, and its
		// multiplier 2 becomes the combo event count.
		Assert.Equal((ulong)Find<ScoreManager>().curScore, counts[GPGSIds.event_best_single_trick]);
		Assert.Equal(2UL, counts[GPGSIds.event_best_combo_multiplier]);
	}

	[Fact]
	public void TimeTrialCountsDownThenShowsTheResults () {
		// Board 4 gives a 2:20 limit instead of 2:00, and the timer waits for the countdown tap.
		// At 111 s the time-almost-up sound plays and the music fades below 0.49. Ten seconds
		// later the game freezes and shows the results.
		Assert.Contains("Timer: 2:20", Play(4, timeTrial: true));
		Assert.Contains("Timer: 2:00", Play(timeTrial: true, signIn: true, go: false));
		Assert.Contains("Timer: 2:00", Do("tap 400 100"));
		Do("click Score.AddScore 400000", "wait 111");
		var limit = Find<TimeLimitManager>();
		Assert.True(limit.timeAlmostUpAudio.isPlaying);
		Assert.InRange(limit.musicAudio.volume, 0.01f, 0.49f);
		string printed = Do("wait 10");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("[Results]", printed);
		Assert.Contains("FinalScore: 400000", printed);
		Assert.Contains("NewBoardUnlocked: New board unlocked!", printed);
		Assert.Contains("Advertisement shown", printed);
		Assert.Equal(400000, PlayerPrefs.GetInt("HighScore"));
		var kept = GooglePlayGames.PlayGamesPlatform.Instance;
		Assert.Equal(400000, kept.leaderboards[GPGSIds.leaderboard_time_trial_score]);
		Assert.Equal(100, kept.achievements[GPGSIds.achievement_unlocked_newbie_board]);
		// Achievement progress is compared as a percentage to three decimals; at 400000 the
		// phoenix board reads 80.
		Assert.Equal(100, kept.achievements[GPGSIds.achievement_unlocked_king_board], 3);
		Assert.Equal(80, kept.achievements[GPGSIds.achievement_unlocked_phoenix_board], 3);
	}

	[Fact]
	public void FreeSkateHasNoTimerAndBreaksForAnAdOnABailAfterTwoMinutes () {
		Assert.DoesNotContain("Timer", Play());
		// A bail in the first two minutes shows no ad; a bail after 120 s of play shows one along
		// with the AdBreak panel.
		Assert.DoesNotContain("Advertisement", Do(Ollie, "wait 0.3", HalfFlip, "wait 0.9"));
		string printed = Do("wait 120", Ollie, "wait 0.3", HalfFlip, "wait 1.5");
		Assert.Contains("Advertisement shown", printed);
		Assert.Contains("[AdBreak]", printed);
	}

	[Fact]
	public void PauseStopsTimeOnlyAfterTheCountdown () {
		Play(go: false);
		// A pause before the countdown tap shows nothing. After the tap it shows the panel and
		// stops time, and a second toggle resumes at scale 1.
		Assert.DoesNotContain("[PausePanel]", Do("click Pause.TogglePause"));
		Do("tap 400 100");
		Assert.Contains("[PausePanel]", Do("click Pause.TogglePause"));
		Assert.Equal(0, Time.timeScale);
		Do("click Pause.TogglePause");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TutorialStepsFollowInOrderToATimeTrial () {
		Game.Start(RuntimePlatform.Android, 5);
		// Each step panel appears only once the one before is done: two kicks, two long sideways
		// drags, two ollies, then airborne flips.
		Assert.Contains("[PushStep]", Do("tap 400 100"));
		Do(Kick, KickBack);
		Assert.Contains("[TurnStep]", Do("wait 0.5"));
		Do("swipe 400 246 700 246 3", "swipe 400 246 700 246 3");
		Assert.Contains("[OllieStep]", Do("wait 0.5"));
		Do(Ollie, "wait 2", Ollie, "wait 2");
		// The loop stops as soon as DoneStep is printed and tries a flip at most four times.
		for (int i = 0; i < 4 && !Do("wait 0.1").Contains("[DoneStep]"); i++) Do(Ollie, "wait 0.3", "swipe 400 246 700 246 0.1", "wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("DidTutorial"));
		// Finishing saved DidTutorial; the closing tap shows an ad and opens ChooseBoard in
		// time-trial mode.
		string printed = Do("wait 2", "tap 400 100");
		Assert.Contains("== ChooseBoard", printed);
		Assert.Contains("Advertisement shown", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("Gamemode"));
	}

	[Fact]
	public void ASwipeLeavesATrailWhereTheFingerWent () {
		Play();
		// The trail follows the finger to its end point and no SwipeTrailFollowMouse remains once
		// the swipe is over.
		Assert.Contains("trail at 700 400", Do("swipe 100 100 700 400 0.2"));
		Assert.Null(Find<SwipeTrailFollowMouse>());
	}

	[Fact]
	public void AFastFallFarBelowHatchesTheEgg () {
		Play();
		// After a kick and 14.5 s of falling the music turns off and the egg spawns; 3 s later the
		// skateboard is gone.
		string printed = Do(Kick, "wait 14.5");
		Assert.Contains("music off", printed);
		Assert.Contains(Host.objects, o => o.name == "NyanEgg(Clone)");
		Do("wait 3");
		Assert.False(Find<Skateboard>());
	}

	[Fact]
	public void TheDebugOverlayShowsPositionAndSpeed () {
		Play();
		// After one kick and one second the overlay shows x 0, z near 5.2 and speed 5.21.
		string printed = Do(Kick, "wait 1");
		Assert.Contains("Position x:0 y: ", printed);
		Assert.Contains(" z: 5.2", printed);
		Assert.Contains("Speed: 5.21", printed);
	}

	[Fact]
	public void TheBackButtonShowsASecondAfterTheCountdown () {
		// The Back button is still hidden 0.9 s after the countdown tap and appears by 1.1 s.
		Assert.DoesNotContain("<Back>", Play(go: false) + Do("wait 2", "tap 400 100", "wait 0.9"));
		Assert.Contains("<Back>", Do("wait 0.2"));
	}
}
