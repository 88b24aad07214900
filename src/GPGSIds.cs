/// <summary>
/// Holds the identifier strings used in leaderboard, event and achievement reports. There is one
/// leaderboard, three events and six achievements. When a time trial ends, TimeLimitManager reports
/// the leaderboard score, the time trial event and the progress on all six achievements.
/// </summary>
public static class GPGSIds
{
	public const string achievement_the_million_score_club = "YOUR_ACHIEVEMENT_ID_MILLION_SCORE_CLUB";
	public const string event_best_time_trial_score = "YOUR_EVENT_ID_BEST_TIME_TRIAL_SCORE";
	public const string achievement_unlocked_rocket_board = "YOUR_ACHIEVEMENT_ID_ROCKET_BOARD";
	public const string achievement_unlocked_king_board = "YOUR_ACHIEVEMENT_ID_KING_BOARD";
	public const string achievement_unlocked_cheetah_board = "YOUR_ACHIEVEMENT_ID_CHEETAH_BOARD";
	public const string event_best_single_trick = "YOUR_EVENT_ID_BEST_SINGLE_TRICK";
	public const string leaderboard_time_trial_score = "YOUR_LEADERBOARD_ID_TIME_TRIAL_SCORE";
	public const string achievement_unlocked_newbie_board = "YOUR_ACHIEVEMENT_ID_NEWBIE_BOARD";
	public const string achievement_unlocked_phoenix_board = "YOUR_ACHIEVEMENT_ID_PHOENIX_BOARD";
	public const string event_best_combo_multiplier = "YOUR_EVENT_ID_BEST_COMBO_MULTIPLIER";
}
