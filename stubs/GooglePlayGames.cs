// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi). Not a
// sign-in service: activating it leaves UnityEngine.Social's local player in charge.
namespace GooglePlayGames.BasicApi {
	public struct PlayGamesClientConfiguration {
		public class Builder {
			public Builder EnableSavedGames() {
				return this;
			}

			public Builder RequireGooglePlus() {
				return this;
			}

			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames {
	using GooglePlayGames.BasicApi;

	public static class PlayGamesPlatform {
		public static bool DebugLogEnabled;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
		}

		public static void Activate() {
		}
	}
}
