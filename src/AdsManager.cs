using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;



public class AdsManager : MonoBehaviour
{
	static InterstitialAd interstitial;
	static BannerView bannerView;

	string adMobBannerID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	string adMobInterstitialID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

	public static AdsManager Instance { get; set;}


	void Awake()
	{
		// Any later AdsManager replaces this reference when its own Awake runs.
		Instance = this;
	}

/*************/
//admob
/*************/
	public void DestroyBanner()
	{
		// The banner exists only after ShowAdMobBaner, so calling this earlier does nothing.
		if (bannerView != null)
		{
			bannerView.Destroy ();
		}
	}
	public void ShowAdMobBaner()
	{
		RequestBanner ();
		Debug.Log ("banner is working");
	}
	public void LoadAdMobIntertitial()
	{
		RequestInterstitial ();
		Debug.Log ("interstitial is working");
	}

	private void RequestBanner()
	{
		DestroyBanner ();
		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView(adMobBannerID, AdSize.Banner, AdPosition.Top);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}

	private void RequestInterstitial()
	{
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adMobInterstitialID);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}




	public void showAdmobInterstitial()
	{
		// LoadAdMobIntertitial must be called first; until then interstitial is null and this
		// throws.
		interstitial.Show ();
	}


}
