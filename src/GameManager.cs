/*
 * Runs one timed level: Start counts objects tagged "Target" and resets state, and each Target
 * script raises achieved through the static Instance. Every frame Update counts down maxtime,
 * refreshes the progress, coin and time labels, and decides whether the level is passed or failed.
 * Once either happens, the level is marked finished a single time and the matching dialog is
 * scheduled two seconds later. A pass adds coins plus the remaining whole seconds to a saved
 * "Earning" total and records the highest scene index completed. The button handlers show or hide
 * dialogs, pause by setting Time.timeScale to zero, and load scenes by index or name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {

	public GameObject loading;
	public GameObject menuBgi;
	
	public static GameManager Instance { get; set; }

	AudioSource click;

	public Text sliderText, coinText, totalEarningText, earningText, timeBonusText;

	public GameObject objectiveDialog;

	public GameObject failedDialog;

	public GameObject pauseDialog;
	
	public GameObject passedDialog;

	public GameObject exitDialog;

	public int totalTargets;

	public int achieved;

	public int coin;

	public bool isPassed;

	public bool isPaused;

	public bool isFailed;

	public bool isFinished;

	public Slider progressBar;

	public Text timeText;

	public float maxtime;
	/// <summary>
	/// Target scripts rely on Instance being set here, and the counters and flags are reset so a
	/// reloaded scene starts fresh.
	/// </summary>
	void Start () {
		Instance = this;
		coin = 0;

		click = GetComponent<AudioSource> ();

		// Counts only the tagged objects present at Start, so with zero targets the level passes
		// on its first frame.
		totalTargets = GameObject.FindGameObjectsWithTag ("Target").Length;
		achieved = 0;
		isPassed = isFailed = isFinished = false;

		progressBar.maxValue = totalTargets;
		AdsManager.Instance.LoadAdMobIntertitial ();
		AdsManager.Instance.ShowAdMobBaner ();

		if (progressBar != null) {
			sliderText = progressBar.gameObject.transform.FindChild ("Text").GetComponent<Text>();
		}

		pauseDialog.SetActive (false);

		// Time.timeScale is global and RestartLevel reloads without resetting it, so this undoes a
		// pause carried over from the old scene.
		Time.timeScale = 1.0f;
	
	}

	void ManageTime(){

		// The countdown and its label stop when the level ends.
		if (!isFinished) {
			// Uses scaled time, so a pause at timeScale 0 freezes the countdown; the label
			// truncates, showing 4 for 4.9s left.
			maxtime -= Time.deltaTime;
			timeText.text = "Time: " + ((int)maxtime).ToString ();

		}

		if (maxtime <= 0.0f) {
			isFailed = true;
		}

	}
	
	// Update is called once per frame
	void Update () {

		ManageTime ();

		progressBar.value = achieved;

		sliderText.text = "Progress: " + achieved +"/" + totalTargets;

		coinText.text = " X " + coin;

		// ManageTime runs first, so if time runs out on the frame the last target is hit, isFailed
		// is already set and the pass is never recorded.
		if (!isPassed && !isFailed) {
			if (achieved >= totalTargets) {
				isPassed = true;
			}
		}

		// The isFinished guard schedules each outcome's dialog once; Invoke uses scaled time, so
		// the two-second delay stalls while paused.
		if (isPassed && !isFinished) {
			isFinished = true;
			Invoke ("LevelComplete", 2);
		}

		if (isFailed && !isFinished) {
			isFinished = true;
			Invoke ("LevelFailed", 2);


		}
	
	}

	public void LevelFailed () {
		AdsManager.Instance.showAdmobInterstitial ();
		failedDialog.SetActive (true);
		menuBgi.SetActive (true);
	}

	public void LevelComplete(){

		VideoAds ();
				menuBgi.SetActive (true);

		earningText.text = "Coins: " + coin.ToString ();

		// Adds coins plus whole seconds left at the pass; for example, 15 coins with 30.7s left
		// adds 45.
		PlayerPrefs.SetInt ("Earning", PlayerPrefs.GetInt ("Earning") + (coin + (int)maxtime));

		totalEarningText.text = "Total Earning: " + PlayerPrefs.GetInt ("Earning").ToString ();

		timeBonusText.text = "Time Bonus: " + ((int)maxtime);

		passedDialog.SetActive (true);


		// Keeps the highest build index passed, so replaying an earlier level never lowers it.
		if (PlayerPrefs.GetInt ("LevelCompleted") < Application.loadedLevel) {

			PlayerPrefs.SetInt ("LevelCompleted", Application.loadedLevel);

		}







	}

	public void StartLevel(){
		if (click != null) {
			click.Play ();
		}


		objectiveDialog.SetActive (false);

		failedDialog.SetActive (false);
		passedDialog.SetActive (false);

	}

	public void RestartLevel(){

		loading.SetActive (true);

		if (click != null) {
			click.Play ();
		}


		Application.LoadLevel(Application.loadedLevel);

	}

	public void PauseLevel(){



		pauseDialog.SetActive (true);

		menuBgi.SetActive (true);

		if (click != null) {
			click.Play ();
		}


		Time.timeScale = 0.0f;

	}

	public void ExitDialog(string s){
	
		// Strings other than these three are ignored.
		if (s == "exit") {
		
			exitDialog.SetActive (true);
		
		} else if (s == "yes") {
		
			loading.SetActive (true);

			QuitLevel ();
		
		} else if (s == "no") {
		
			exitDialog.SetActive (false);
		
		}

	}

	public void ResumeLevel(){

		menuBgi.SetActive (false);
		if (click != null) {
			click.Play ();
		}

		Time.timeScale = 1.0f;

		pauseDialog.SetActive (false);



	}

	public void QuitLevel(){

		loading.SetActive (true);



		if (click != null) {
			click.Play ();
		}
		// Restores time before leaving, since the pause dialog may have set it to zero.
		Time.timeScale = 1.0f;

		Application.LoadLevel (0);


	}

	public void NextLevel(){

		loading.SetActive (true);



		if (click != null) {
			click.Play ();
		}

		// Treats the next level as the next build index, matching the index saved on completion.
		Application.LoadLevel(Application.loadedLevel + 1);

	}


	public void SelectVehicle()
	{



		loading.SetActive (true);

		if (click != null) {
			click.Play ();
		}
		Application.LoadLevel ("VehicleSelection");

	}

		/// <summary>
		/// Alternates on the saved "vAds" flag: the first call, with the default 0, sets 1 and
		/// shows an interstitial; the next resets it to 0 and tries a video ad, using the
		/// interstitial only when no video is ready.
		/// </summary>
		public void VideoAds(){
		if (PlayerPrefs.GetInt("vAds", 0) == 1) {
			PlayerPrefs.SetInt("vAds", 0);
			if (Advertisement.IsReady())
			{
				Advertisement.Show();
			}else{
				AdsManager.Instance.showAdmobInterstitial();
			}
		} else {
			PlayerPrefs.SetInt("vAds", 1);
			AdsManager.Instance.showAdmobInterstitial();
		}
		
	}
}
