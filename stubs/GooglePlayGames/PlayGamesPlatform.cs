// Stand-in for the Google Play Games plugin's platform. Activate makes it Social.Active; sign-in
// succeeds; for the signed-in player it keeps the best score per leaderboard, the progress per
// achievement and the count per event, and its two UIs print what is kept.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		static PlayGamesPlatform instance;

		public readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		public readonly EventsClient events = new EventsClient();

		public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

		public static void InitializeInstance (PlayGamesClientConfiguration configuration) {
			instance = new PlayGamesPlatform();
			Host.Log("PlayGamesPlatform initialized");
		}

		public static PlayGamesPlatform Activate () {
			Social.Active = Instance;
			Host.Log("PlayGamesPlatform activated");
			return Instance;
		}

		public IEventsClient Events => events;
		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }

		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			events.signedIn = true;
			Host.Log("PlayGamesPlatform: signed in");
			callback(true);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			if (authenticated && (!leaderboards.TryGetValue(board, out long best) || score > best)) leaderboards[board] = score;
			Host.Log("PlayGamesPlatform: score " + score + " for " + board + (authenticated ? "" : " refused, not signed in"));
			callback(authenticated);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			if (authenticated) achievements[achievementID] = progress;
			Host.Log("PlayGamesPlatform: progress " + progress + " for " + achievementID + (authenticated ? "" : " refused, not signed in"));
			callback(authenticated);
		}

		public void ShowAchievementsUI () {
			Host.Log("Achievements: " + string.Join(", ", Show(achievements)));
		}

		public void ShowLeaderboardUI () {
			Host.Log("Leaderboards: " + string.Join(", ", Show(leaderboards)));
		}

		static IEnumerable<string> Show<T> (Dictionary<string, T> kept) {
			foreach (var k in kept) yield return k.Key + " " + k.Value;
		}
	}

	public class EventsClient : IEventsClient {
		internal bool signedIn;
		public readonly Dictionary<string, ulong> counts = new Dictionary<string, ulong>();

		public void IncrementEvent (string eventId, uint stepsToIncrement) {
			counts.TryGetValue(eventId, out ulong count);
			if (signedIn) counts[eventId] = count + stepsToIncrement;
			Host.Log("PlayGamesPlatform: event " + eventId + " +" + stepsToIncrement + (signedIn ? "" : " refused, not signed in"));
		}

		public void FetchAllEvents (DataSource source, Action<ResponseStatus, List<IEvent>> callback) { }

		public void FetchEvent (DataSource source, string eventId, Action<ResponseStatus, IEvent> callback) { }
	}
}
