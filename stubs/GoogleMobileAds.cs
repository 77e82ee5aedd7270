// Stand-in for the Google Mobile Ads plug-in: reaches no network; each ad that would
// appear is printed and counted.
using System;

namespace GoogleMobileAds.Api {
	public enum AdSize { Banner }
	public enum AdPosition { Top }

	public class AdRequest {
		public class Builder {
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class BannerView {
		public static int shown, removed;

		public BannerView (string adUnitId, AdSize size, AdPosition position) {}

		public void LoadAd (AdRequest request) {
			shown++;
			Console.WriteLine ("[banner ad shown]");
		}

		public void Destroy () {
			removed++;
			Console.WriteLine ("[banner ad removed]");
		}
	}

	public class InterstitialAd {
		public static int loaded, shown;

		public InterstitialAd (string adUnitId) {}

		public void LoadAd (AdRequest request) => loaded++;

		public void Destroy () {}

		public void Show () {
			shown++;
			Console.WriteLine ("[interstitial ad shown]");
		}
	}
}
