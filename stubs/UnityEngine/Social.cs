// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms. Not a sign-in service: the
// local player signs in at once, and what is reported is kept so that it can be read back.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public class LocalUser : ILocalUser {
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}
	}
}

namespace UnityEngine {
	public static class Social {
		static ILocalUser m_User = new LocalUser();

		/// <summary>
		/// Each achievement reported, and each score as "board=score", in order.
		/// </summary>
		public static List<string> reported = new List<string>();

		public static ILocalUser localUser { get { return m_User; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			reported.Add(achievementID);
			callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			reported.Add(board + "=" + score);
			callback(true);
		}

		public static void ShowAchievementsUI() {
			Console.WriteLine("Achievements: " + string.Join(", ", reported));
		}

		public static void ShowLeaderboardUI() {
			Console.WriteLine("Leaderboard: " + string.Join(", ", reported.FindAll(s => s.Contains("="))));
		}
	}
}
