/*
 * Wraps Play Games sign-in, AdMob banner and interstitial ads, and Unity Ads rewarded video behind
 * static calls. Init must run before the ad methods, since it creates the objects they use. It
 * activates Play Games, starts sign-in, builds one AdRequest shared by every load, loads a hidden
 * banner and preloads the news interstitial. Rewards are delivered by sending EndVideo to the
 * object tagged GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

public static class SocialManager
{
	private static BannerView bView;
	private static AdRequest request;
	private static InterstitialAd interstitial;
	private static InterstitialAd interstitial_News;

	private static string GMAD_Banner = "ca-app-pub-0000000000000000/0000000001";
	private static string GMAD_FullView = "ca-app-pub-0000000000000000/0000000002";
	private static string GMAD_News = "ca-app-pub-0000000000000000/0000000003";

	public static void Init() {
		GPGSInit();
		GMADInit ();
	}

	private static void GPGSInit() {
		PlayGamesClientConfiguration config;
		config = new PlayGamesClientConfiguration.Builder ()
				.EnableSavedGames ().RequireGooglePlus ().Build ();
		
		PlayGamesPlatform.InitializeInstance (config);
		PlayGamesPlatform.DebugLogEnabled = false;
		// Activate routes Unity's Social API to Play Games; the sign-in, achievement and
		// leaderboard calls here all go through that API.
		PlayGamesPlatform.Activate ();

		LoginNLoadData ();
	}

	private static void GMADInit() {
		request = new AdRequest.Builder().Build();
		bView = new BannerView(GMAD_Banner, AdSize.Banner, AdPosition.Top);
		bView.LoadAd(request);
		bView.Hide ();

		interstitial = new InterstitialAd(GMAD_FullView);
		interstitial_News = new InterstitialAd(GMAD_News);

		// Only the news interstitial is preloaded; the full-screen one waits for GMADFull_Load.
		GMADNews_Load ();
	}

	public static void GMADBannerOn(bool bOn) {
		if (bOn) {
			bView.Show ();
		} else {
			bView.Hide ();
		}
	}

	public static void GMADFull_Load() {
		interstitial.LoadAd (request);
	}

	public static void GMADFull_View() {
		// Showing does nothing if the ad has not loaded.
		if (interstitial.IsLoaded ()) {
			interstitial.Show();
		}
	}

	public static bool isHaveNews() {
		return interstitial_News.IsLoaded();
	}

	public static void GMADNews_Load() {
		interstitial_News.LoadAd (request);
	}

	public static void GMADNews_View() {
		if (interstitial_News.IsLoaded ()) {
			interstitial_News.Show();
		}
	}

	private static void LoginNLoadData() {
		Social.localUser.Authenticate ((bool bLogin) => {
			
			if (bLogin) {
				// A successful sign-in with a high score of 0 unlocks the achievement; a failed
				// sign-in is ignored.
				if(Master.HIGHSCORE.Equals(0)) {
					UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
				}
			}
		});
	}

	public static bool CheckLogin() {
		return Social.localUser.authenticated;
	}

	public static void UnlockAchievement(string str) {
		// Reports go out only while signed in, and their success flag is ignored.
		if (CheckLogin ()) {
			Social.ReportProgress (str, 100.0f, (bool success) => {
			});
		}
	}

	public static void AccessLeaderboard(string board, long val) {
		if (CheckLogin ()) {
			Social.ReportScore(val, board, (bool success) => {
			});
		}
	}

	public static bool CheckAdsHaveOnly() {
		return Advertisement.IsReady ("rewardedVideo");
	}

	public static void ShowADVideo(bool bRevive = false) {
		
		// When REWARDTYPE is above 10 and this is not a revive, the news interstitial shows if
		// loaded and EndVideo is sent at once, not after the ad closes.
		if (Master.REWARDTYPE > 10 && !bRevive) {
			GMADNews_View ();
			GameObject.FindWithTag ("GameManager").SendMessage ("EndVideo", SendMessageOptions.DontRequireReceiver);
		} else {
			var options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	public static void ShowADVideoType() {
		var options = new ShowOptions {resultCallback = HandleShowResult};
		Advertisement.Show ("rewardedVideo", options);
	}

	private static void HandleShowResult(ShowResult result) {
		switch (result) {
		// Only a finished video sends EndVideo; a skipped or failed one gives nothing.
		case ShowResult.Finished:
			GameObject.FindWithTag ("GameManager").SendMessage ("EndVideo", SendMessageOptions.DontRequireReceiver);
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
}
