// Stand-ins for the engine's services: Analytics, Advertisements and Social. Each prints one line
// a call. Until a platform is activated, Social's local platform refuses sign-in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData = null) {
			Host.Log("Analytics " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(e => e.Key + "=" + e.Value))));
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isShowing => false;
		/// <summary>
		/// Show only logs a line here, whereas Unity displays an ad, and isShowing is true while it
		/// plays.
		/// </summary>
		public static void Show () => Host.Log("Advertisement shown");
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI ();
		void ShowLeaderboardUI ();
	}
}

namespace UnityEngine {
	public static class Social {
		public static ISocialPlatform Active { get; set; } = new LocalPlatform();
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore (long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void ShowAchievementsUI () => Active.ShowAchievementsUI();
		public static void ShowLeaderboardUI () => Active.ShowLeaderboardUI();
	}

	/// <summary>The platform in force before any is activated: nobody can sign in, and nothing is kept.</summary>
	class LocalPlatform : ISocialPlatform, ILocalUser {
		public ILocalUser localUser => this;
		public bool authenticated => false;

		/// <summary>
		/// Unity's own local platform signs the user in and keeps scores in memory, whereas here
		/// sign-in always fails.
		/// </summary>
		public void Authenticate (Action<bool> callback) {
			Host.Log("Social: no platform is active, sign-in failed");
			callback(false);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			Host.Log("Social: not signed in, score " + score + " for " + board + " not reported");
			callback(false);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			Host.Log("Social: not signed in, progress " + progress + " for " + achievementID + " not reported");
			callback(false);
		}

		public void ShowAchievementsUI () => Host.Log("Social: not signed in, no achievements to show");
		public void ShowLeaderboardUI () => Host.Log("Social: not signed in, no leaderboard to show");
	}
}
