// Stand-in for Google Mobile Ads (GoogleMobileAds.Api). Not an ad service: a banner keeps whether
// it shows, and an interstitial is loaded until it is shown.
namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public enum AdSize {
		Banner
	}

	public enum AdPosition {
		Top,
		Bottom
	}

	public class BannerView {
		public bool isShown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
		}

		public void LoadAd(AdRequest request) {
		}

		public void Show() {
			isShown = true;
		}

		public void Hide() {
			isShown = false;
		}
	}

	public class InterstitialAd {
		bool m_bLoaded;

		/// <summary>
		/// How many interstitials were shown.
		/// </summary>
		public static int shown;

		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			m_bLoaded = true;
		}

		public bool IsLoaded() {
			return m_bLoaded;
		}

		/// <summary>
		/// A shown ad must be loaded again.
		/// </summary>
		public void Show() {
			m_bLoaded = false;
			shown++;
		}
	}
}
