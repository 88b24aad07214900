/*
 * Counts down a timed run and ends it when time is up. Start logs the run, turns the timer off in
 * game mode 0, pauses the game and adds time for two boards. Update shows the remaining time as
 * minutes and seconds and sounds a warning and fades the music in the last ten seconds. At zero it
 * shows the final score, saves a new high score, flags any board unlocked, submits stats, shows an
 * ad and then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class TimeLimitManager : MonoBehaviour
{
	public float roundTime = 120.0f;
	public Text timeLimitLabel;
	public AudioSource timeAlmostUpAudio;
	public Animator timesUpAnimator;
	public Text highScoreText;
	public Text highMultiplierText;
	public AudioSource musicAudio;
	public GameObject timerGO;
	public GameObject newBoardUnlockedGO;

	private float startTime;

	void Start ()
	{
		// Track analytics
		Analytics.CustomEvent("StartedGameRun", new Dictionary<string, object>
		{
			{ "GameMode", PlayerPrefs.GetInt("Gamemode", 0) },
			{ "ChosenBoard", PlayerPrefs.GetInt("SelectedBoard", 0) }
		});
		
		// Disable the timer if we're in gamemode 0
		if (PlayerPrefs.GetInt("Gamemode", 0) == 0)
		{
			// Disabling the component stops Update, so this mode has no countdown and no end
			// screen.
			enabled = false;
			timerGO.SetActive (false);
		}
		
		startTime = Time.time;
		// This pauses the game, and it stays paused until other code raises Time.timeScale.
		// Time.time does not advance while paused, so the countdown only starts once play resumes.
		Time.timeScale = 0.0f;
		
		if (PlayerPrefs.GetInt("SelectedBoard", 0) == 4 || PlayerPrefs.GetInt("SelectedBoard", 0) == 5)
		{
			// Boards 4 and 5 get a 140 second round instead of 120.
			roundTime += 20.0f;
		}
	}
	
	void Update ()
	{
		// Time left in seconds. It goes negative once the round is over, which is why it is
		// clamped below.
		float timer = roundTime - (Time.time - startTime);
		
		if (timer <= 0.0f)
		{
			// Display ending screen
			ScoreManager scoreboard = FindObjectOfType<ScoreManager>();
			timer = 0.0f;
			timeAlmostUpAudio.Stop ();
			Time.timeScale = 0.0f;
			timesUpAnimator.SetTrigger ("TimesUp");
			highScoreText.text = scoreboard.curScore.ToString();
			highMultiplierText.text = scoreboard.highCombo.ToString();
			musicAudio.volume = 0.0f;
			// Disabling the component makes the end-of-round block run only once. The rest of this
			// frame still runs, so the label shows 0:00.
			enabled = false;
			
			// Save data
			int savedHighscore = PlayerPrefs.GetInt("HighScore", 0);
			
			// Each unlock check compares the old best with this score, so a board is flagged only
			// on the run that first crosses its threshold. For example, an old best of 80000 and a
			// score of 210000 crosses both 100000 and 200000, and both checks turn on the same
			// object.
			if (scoreboard.curScore > savedHighscore)
			{
				PlayerPrefs.SetInt("HighScore", scoreboard.curScore);
				// Check if we're unlocking a board
				// Newbie => 50000
				if (savedHighscore < 50000 && scoreboard.curScore >= 50000)
				{
					newBoardUnlockedGO.SetActive(true);
				}
				
				// Cheetah => 100000
				if (savedHighscore < 100000 && scoreboard.curScore >= 100000)
				{
					newBoardUnlockedGO.SetActive(true);
				}
				
				// Rocket => 200000
				if (savedHighscore < 200000 && scoreboard.curScore >= 200000)
				{
					newBoardUnlockedGO.SetActive(true);
				}
				
				// King => 350000
				if (savedHighscore < 350000 && scoreboard.curScore >= 350000)
				{
					newBoardUnlockedGO.SetActive(true);
				}
				
				// Phoenix => 500000
				if (savedHighscore < 500000 && scoreboard.curScore >= 500000)
				{
					newBoardUnlockedGO.SetActive(true);
				}
			}

			// Submit Kongregate stat
			if (KongregateAPIBehaviour.instance)
			{
				KongregateAPIBehaviour.instance.SubmitStat("BestTimeTrialScore", scoreboard.curScore);
			}
			// Submit Google Leaderboard score if we're signed in
			if (SignInManager.isSignedIn)
			{
				Social.ReportScore(scoreboard.curScore, GPGSIds.leaderboard_time_trial_score, (bool success) => {});
				GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(GPGSIds.event_best_time_trial_score, (uint)scoreboard.curScore);
				
				// Progress is a percentage clamped to 0 to 100. A score of 25000 gives 50 for the
				// 50000 board, and anything at or above the threshold gives 100.
				Social.ReportProgress(GPGSIds.achievement_unlocked_newbie_board, Mathf.Clamp01(scoreboard.curScore / 50000.0f) * 100.0f, (bool success) => {});
				Social.ReportProgress(GPGSIds.achievement_unlocked_cheetah_board, Mathf.Clamp01(scoreboard.curScore / 100000.0f) * 100.0f, (bool success) => {});
				Social.ReportProgress(GPGSIds.achievement_unlocked_rocket_board, Mathf.Clamp01(scoreboard.curScore / 200000.0f) * 100.0f, (bool success) => {});
				Social.ReportProgress(GPGSIds.achievement_unlocked_king_board, Mathf.Clamp01(scoreboard.curScore / 350000.0f) * 100.0f, (bool success) => {});
				Social.ReportProgress(GPGSIds.achievement_unlocked_phoenix_board, Mathf.Clamp01(scoreboard.curScore / 500000.0f) * 100.0f, (bool success) => {});
				Social.ReportProgress(GPGSIds.achievement_the_million_score_club, Mathf.Clamp01(scoreboard.curScore / 1000000.0f) * 100.0f, (bool success) => {});
			}

			// Attempt to show an ad
			Advertisement.Show();
			
			// Track analytics
			Analytics.CustomEvent("FinishedTimeTrialRun", new Dictionary<string, object>
			{
				{ "Score", scoreboard.curScore },
				{ "HighestCombo", scoreboard.highCombo },
				{ "ChosenBoard", PlayerPrefs.GetInt("SelectedBoard", 0) }
			});
		}
		
		// Calculate minutes and seconds
		float minutes = (Mathf.Round (timer) - (Mathf.Round (timer) % 60)) / 60;
		// With 75.6 left, the time rounds to 76, so minutes is 1 and seconds 16: "1:16".
		float seconds = Mathf.Round (timer) % 60;
		
		// Seconds below ten get a leading zero, so 65 seconds reads "1:05".
		timeLimitLabel.text = minutes.ToString () + ":" + ((seconds < 10) ? "0" : string.Empty) + seconds.ToString ();
		
		if (timer <= 10.0f && timer > 0.0f)
		{
			if (!timeAlmostUpAudio.isPlaying)
			{
				// The isPlaying check keeps the warning from restarting every frame during the
				// last ten seconds.
				timeAlmostUpAudio.Play ();
			}
			
			// The colour follows the sine of time left. Lerp clamps its factor to 0 to 1, so the
			// colour pulses between white and red and stays white during the negative half of each
			// cycle.
			timeLimitLabel.color = Color.Lerp (Color.white, Color.red, Mathf.Sin (timer * 10.0f));
			
			if (PlayerPrefs.GetInt("MuteMusic", 0) == 0)
			{
				// Music fades linearly from 0.5 at ten seconds to 0. With 4 seconds left the
				// volume is 0.2.
				musicAudio.volume = (timer / 10.0f) * 0.5f;
			}
		}
	}
}
