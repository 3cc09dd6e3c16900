// Stand-in for UnityEngine.SocialPlatforms.Local (Unity's local social platform): a local player that signs in, keeps each board's best score and each achievement's progress, and prints them when a UI is asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms {

	public class Local {
		private class LocalUser : ILocalUser {
			private bool signedIn;

			public string userName {
				get { return "Local Player"; }
			}

			public string id {
				get { return "0"; }
			}

			public bool authenticated {
				get { return signedIn; }
			}

			public void Authenticate(Action<bool> callback) {
				signedIn = true;
				if (callback != null) {
					callback(true);
				}
			}
		}

		private class Achievement : IAchievement {
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public DateTime lastReportedDate { get; set; }

			public bool completed {
				get { return percentCompleted >= 100.0; }
			}
		}

		private readonly LocalUser user = new LocalUser();
		private readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		private readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

		public ILocalUser localUser {
			get { return user; }
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			bool ok = user.authenticated;
			if (ok) {
				long best;
				if (!scores.TryGetValue(board, out best) || score > best) {
					scores[board] = score;
				}
			} else {
				Debug.LogWarning("ReportScore: the local user is not authenticated");
			}
			if (callback != null) {
				callback(ok);
			}
		}

		public void ReportProgress(string id, double progress, Action<bool> callback) {
			bool ok = user.authenticated;
			if (ok) {
				Achievement achievement;
				if (!achievements.TryGetValue(id, out achievement)) {
					achievements[id] = achievement = new Achievement { id = id };
				}
				achievement.percentCompleted = Math.Max(achievement.percentCompleted, progress);
				achievement.lastReportedDate = DateTime.Now;
			} else {
				Debug.LogWarning("ReportProgress: the local user is not authenticated");
			}
			if (callback != null) {
				callback(ok);
			}
		}

		public void LoadAchievements(Action<IAchievement[]> callback) {
			List<IAchievement> list = new List<IAchievement>(achievements.Values);
			if (callback != null) {
				callback(list.ToArray());
			}
		}

		/// <summary>
		/// Unity's own local platform only logs that this UI is not implemented; this stub instead
		/// writes each board's best score, or a no-scores line, to standard output, and MenuTests
		/// reads that output.
		/// </summary>
		public void ShowLeaderboardUI() {
			if (scores.Count == 0) {
				Console.WriteLine("Leaderboard: no scores");
			}
			foreach (KeyValuePair<string, long> pair in scores) {
				Console.WriteLine("Leaderboard " + pair.Key + ": " + pair.Value);
			}
		}

		public void ShowAchievementsUI() {
			if (achievements.Count == 0) {
				Console.WriteLine("Achievements: none");
			}
			foreach (Achievement achievement in achievements.Values) {
				Console.WriteLine("Achievement " + achievement.id + ": " + achievement.percentCompleted + "%" + (achievement.completed ? " (completed)" : ""));
			}
		}
	}
}
