// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi). Not a
// sign-in service: activating it leaves UnityEngine.Social's local player in charge.
namespace GooglePlayGames.BasicApi {
	public struct PlayGamesClientConfiguration {
		public bool savedGames;

		public class Builder {
			bool m_bSavedGames;

			public Builder EnableSavedGames() {
				m_bSavedGames = true;
				return this;
			}

			public Builder RequireGooglePlus() {
				return this;
			}

			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration { savedGames = m_bSavedGames };
			}
		}
	}
}

namespace GooglePlayGames {
	using GooglePlayGames.BasicApi;

	public static class PlayGamesPlatform {
		public static bool DebugLogEnabled;
		public static bool activated;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
		}

		public static void Activate() {
			activated = true;
		}
	}
}
