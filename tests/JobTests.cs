// A test a job; the engine's state is shared, so one class.
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Counters, Time and PlayerPrefs are static and never reset, so each test reads what it needs
/// before acting and asserts differences.
/// </summary>
public class JobTests {
	/// <summary>
	/// Gives the first object with that name, or null; Level has just emptied the list, so objects
	/// from earlier scenes don't match.
	/// </summary>
	static GameObject Get (string name) => Engine.objects.Find (g => g.name == name);

	[Fact]
	public void TitleMenuShowsBanner () {
		var shown = BannerView.shown;
		Program.Title ();
		Assert.Equal (shown + 1, BannerView.shown);
	}

	[Fact]
	public void PlayLoadsVehicleSelection () {
		var menu = Program.Title ();
		menu.Play ();
		Assert.Equal (1, menu.click.plays);
		Assert.True (menu.loading.activeSelf);
		Assert.Equal ("VehicleSelection", Application.requested);
	}

	[Fact]
	public void MoreOpensStorePage () {
		Program.Title ().More ();
		Assert.Contains ("store/apps/developer", Application.openedURL);
	}

	[Fact]
	public void TitleExitDialog () {
		var menu = Program.Title ();
		menu.Exit ("exit");
		Assert.True (menu.exitDialog.activeSelf);
		menu.Exit ("no");
		Assert.False (menu.exitDialog.activeSelf);
		// Another test may already have set this static flag, so it is cleared before the yes
		// answer.
		Application.quit = false;
		menu.Exit ("yes");
		Assert.True (Application.quit);
	}

	[Fact]
	public void LevelStarts () {
		Program.Title ();
		// Read after Title so the title scene's own banner is not counted in the deltas.
		var (loaded, banners, removed) = (InterstitialAd.loaded, BannerView.shown, BannerView.removed);
		// Zero beforehand so the check below shows that starting the level sets timeScale back to
		// 1.
		Time.timeScale = 0;
		var gm = Program.Level (3, 2, 10);
		Assert.Equal (2, gm.totalTargets);
		Assert.Equal (2, gm.progressBar.maxValue);
		Assert.Equal ((loaded + 1, banners + 1, removed + 1), (InterstitialAd.loaded, BannerView.shown, BannerView.removed));
		Assert.Equal (1, Time.timeScale);
		gm.failedDialog.SetActive (true);
		gm.passedDialog.SetActive (true);
		gm.StartLevel ();
		Assert.False (gm.objectiveDialog.activeSelf || gm.failedDialog.activeSelf || gm.passedDialog.activeSelf);
	}

	[Fact]
	public void TargetCountsOnceAndOnlyForTheCar () {
		var gm = Program.Level (3, 2, 10);
		var target = Get ("Target0");
		// The rock's collider has the default Untagged tag, so this hit is not counted.
		target.SendMessage ("OnTriggerEnter", new GameObject ("Rock", typeof (BoxCollider)).GetComponent<BoxCollider> ());
		Assert.Equal (0, gm.achieved);
		Program.Drive (0);
		// After the first hit the target's collider is off, so Drive skips the second call.
		Program.Drive (0);
		Assert.Equal (1, gm.achieved);
		Assert.False (Get ("Mesh").GetComponent<MeshRenderer> ().enabled || target.GetComponent<BoxCollider> ().enabled);
		Assert.True (target.GetComponent<Target> ().particles.activeSelf);
		Assert.Equal (1, target.GetComponent<AudioSource> ().plays);
	}

	[Fact]
	public void HudEachFrame () {
		var gm = Program.Level (3, 2, 10);
		gm.coin = 4;
		Program.Drive (0);
		// With timeScale 1 this one frame takes 1.5 seconds: 10 - 1.5 leaves 8.5, shown as 8.
		Engine.Step (1.5f);
		Assert.Equal ("Time: 8", gm.timeText.text);
		Assert.Equal ("Progress: 1/2", gm.sliderText.text);
		Assert.Equal (1, gm.progressBar.value);
		Assert.Equal (" X 4", gm.coinText.text);
	}

	[Fact]
	public void LevelPassedOnceWithEarnings () {
		PlayerPrefs.SetInt ("Earning", 5);
		PlayerPrefs.SetInt ("LevelCompleted", 2);
		var ads = InterstitialAd.shown + Advertisement.shown;
		var gm = Program.Level (3, 1, 10);
		gm.coin = 4;
		Program.Drive (0);
		// The passed dialog comes on the third one-second frame after the last target, not the
		// second.
		Program.Wait (2);
		Assert.False (gm.passedDialog.activeSelf);
		Program.Wait (1);
		Assert.True (gm.passedDialog.activeSelf && gm.menuBgi.activeSelf);
		// One ad of either kind is counted, since Advertisement.ready may be left set by another
		// test.
		Assert.Equal (ads + 1, InterstitialAd.shown + Advertisement.shown);
		// Stored earning 5 plus coins 4 plus time bonus 9 gives the saved 18.
		Assert.Equal (("Coins: 4", "Time Bonus: 9", "Total Earning: 18"), (gm.earningText.text, gm.timeBonusText.text, gm.totalEarningText.text));
		Assert.Equal ((18, 3), (PlayerPrefs.GetInt ("Earning"), PlayerPrefs.GetInt ("LevelCompleted")));
		// Twenty more seconds pass the 10-second limit without a failure and without adding the
		// earnings again.
		Program.Wait (20);
		Assert.False (gm.failedDialog.activeSelf);
		Assert.Equal (18, PlayerPrefs.GetInt ("Earning"));
		PlayerPrefs.SetInt ("LevelCompleted", 7);
		gm.LevelComplete ();
		Assert.Equal (7, PlayerPrefs.GetInt ("LevelCompleted"));
	}

	[Fact]
	public void LevelFailedOnce () {
		var shown = InterstitialAd.shown;
		var gm = Program.Level (3, 1, 2);
		// With a 2-second limit the failed dialog is absent after three frames and present after
		// the fourth.
		Program.Wait (3);
		Assert.False (gm.failedDialog.activeSelf);
		Program.Wait (1);
		Assert.True (gm.failedDialog.activeSelf && gm.menuBgi.activeSelf);
		Assert.Equal (shown + 1, InterstitialAd.shown);
		// Reaching the target after failing brings no passed dialog and no second interstitial.
		Program.Drive (0);
		Program.Wait (5);
		Assert.False (gm.passedDialog.activeSelf);
		Assert.Equal (shown + 1, InterstitialAd.shown);
	}

	[Fact]
	public void PauseHoldsTheClock () {
		var gm = Program.Level (3, 1, 10);
		gm.PauseLevel ();
		// Paused, timeScale is 0, so each frame adds no time and maxtime stays 10.
		Program.Wait (3);
		Assert.Equal ((10, 0), (gm.maxtime, Time.timeScale));
		Assert.True (gm.pauseDialog.activeSelf);
		gm.ResumeLevel ();
		Program.Wait (1);
		Assert.Equal (9, gm.maxtime);
		Assert.False (gm.pauseDialog.activeSelf);
	}

	[Fact]
	public void LevelExitDialog () {
		var gm = Program.Level (3, 1, 10);
		gm.ExitDialog ("exit");
		gm.ExitDialog ("other");
		Assert.True (gm.exitDialog.activeSelf);
		gm.ExitDialog ("no");
		Assert.False (gm.exitDialog.activeSelf);
		// Set to 0 so the yes path is seen to restore 1 while loading level 0.
		Time.timeScale = 0;
		gm.ExitDialog ("yes");
		Assert.True (gm.loading.activeSelf);
		Assert.Equal ((0, 1), (Application.loadedLevel, Time.timeScale));
	}

	[Fact]
	public void SceneButtons () {
		var gm = Program.Level (3, 1, 10);
		// Requests follow loadedLevel 3: restart asks for 3, next for 4; gm keeps answering after
		// the scene list is emptied.
		gm.RestartLevel ();
		Assert.True (gm.loading.activeSelf);
		Assert.Equal ("3", Application.requested);
		gm.NextLevel ();
		Assert.Equal ("4", Application.requested);
		gm.SelectVehicle ();
		Assert.Equal ("VehicleSelection", Application.requested);
	}

	[Fact]
	public void VideoAdsAlternate () {
		var gm = Program.Level (3, 1, 10);
		var (shown, videos) = (InterstitialAd.shown, Advertisement.shown);
		PlayerPrefs.SetInt ("vAds", 0);
		Advertisement.ready = true;
		// From vAds 0 with a video ready, three calls show two interstitials and one video.
		gm.VideoAds ();
		gm.VideoAds ();
		gm.VideoAds ();
		Assert.Equal ((shown + 2, videos + 1), (InterstitialAd.shown, Advertisement.shown));
		Advertisement.ready = false;
		gm.VideoAds ();
		gm.VideoAds ();
		Assert.Equal ((shown + 4, videos + 1), (InterstitialAd.shown, Advertisement.shown));
	}

	[Fact]
	public void DayAndNight () {
		Program.Level (13, 1, 10);
		Assert.Equal ("Level: 13", Get ("LevelLabel").GetComponent<Text> ().text);
		Assert.Equal ("Night", Get ("LevelLabel").GetComponent<Animator> ().state);
		Assert.True (Get ("Lights").activeSelf);
		Program.Level (12, 1, 10);
		Assert.Equal ("Day", Get ("LevelLabel").GetComponent<Animator> ().state);
		Assert.False (Get ("Lights").activeSelf);
	}

	[Fact]
	public void AdCalls () {
		// Built outside Engine.Start, so this AdsManager gets no Awake or Start.
		var ads = new GameObject ("Ads", typeof (AdsManager)).GetComponent<AdsManager> ();
		var (banners, loaded, shown) = (BannerView.shown, InterstitialAd.loaded, InterstitialAd.shown);
		ads.ShowAdMobBaner ();
		// Read after the banner is shown, so only DestroyBanner's removal is counted.
		var removed = BannerView.removed;
		ads.DestroyBanner ();
		ads.LoadAdMobIntertitial ();
		ads.showAdmobInterstitial ();
		Assert.Equal ((banners + 1, removed + 1, loaded + 1, shown + 1), (BannerView.shown, BannerView.removed, InterstitialAd.loaded, InterstitialAd.shown));
	}
}
