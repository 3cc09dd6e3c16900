// Stand-in for UnityEngine.Social: the static front of the active social platform (here always the local one).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public static class Social {
		private static Local local = NewPlatform();

		// A world reset signs the local player out and forgets the scores.
		private static Local NewPlatform() {
			Engine.AddResetHook(() => local = new Local());
			return new Local();
		}

		public static ILocalUser localUser {
			get { return local.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			local.ReportScore(score, board, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			local.ReportProgress(achievementID, progress, callback);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) {
			local.LoadAchievements(callback);
		}

		public static void ShowLeaderboardUI() {
			local.ShowLeaderboardUI();
		}

		public static void ShowAchievementsUI() {
			local.ShowAchievementsUI();
		}
	}
}
