// The example host: builds and starts scenes, and turns each typed line into a press.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every scene is built by hand: Application.LoadLevel empties Engine.objects, then objects are
/// made and their fields set, and only then does Engine.Start send Awake and Start.
/// </summary>
public static class Program {
	/// <summary>
	/// Inactive objects get no Awake, Start or Update from Engine, are skipped by tag lookups and
	/// by Show, and so stay out of sight until a script activates them.
	/// </summary>
	static GameObject Hidden (string name) {
		var g = new GameObject (name);
		g.SetActive (false);
		return g;
	}

	static Text Label (string name) => new GameObject (name, typeof (Text)).GetComponent<Text> ();

	/// <summary>
	/// Scans objects in creation order, inactive ones included, and gives the first component of
	/// type T, or null when the scene has none.
	/// </summary>
	static T Find<T> () => Engine.objects.Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c != null);

	public static TitleMenu Title () {
		Application.LoadLevel (0);
		new GameObject ("AdsManager", typeof (AdsManager));
		var menu = new GameObject ("TitleMenu", typeof (TitleMenu), typeof (AudioSource)).GetComponent<TitleMenu> ();
		menu.exitDialog = Hidden ("ExitDialog");
		menu.loading = Hidden ("Loading");
		Engine.Start ();
		return menu;
	}

	/// <summary>
	/// index goes to Application.loadedLevel, targets sets how many tagged Target objects are made,
	/// and seconds is written to maxtime before Start runs.
	/// </summary>
	public static GameManager Level (int index, int targets, float seconds) {
		Application.LoadLevel (index);
		new GameObject ("AdsManager", typeof (AdsManager));
		var gm = new GameObject ("GameManager", typeof (GameManager), typeof (AudioSource)).GetComponent<GameManager> ();
		gm.maxtime = seconds;
		gm.loading = Hidden ("Loading");
		gm.menuBgi = Hidden ("MenuBackground");
		gm.failedDialog = Hidden ("FailedDialog");
		gm.pauseDialog = Hidden ("PauseDialog");
		gm.passedDialog = Hidden ("PassedDialog");
		gm.exitDialog = Hidden ("ExitDialog");
		gm.objectiveDialog = new GameObject ("ObjectiveDialog");
		gm.progressBar = new GameObject ("ProgressBar", typeof (Slider)).GetComponent<Slider> ();
		// This Text hangs under the slider's transform and goes into no GameManager field here, so
		// only the bar's children reach it.
		Label ("Text").transform.SetParent (gm.progressBar.transform);
		gm.timeText = Label ("Time");
		gm.coinText = Label ("Coins");
		gm.earningText = Label ("Earning");
		gm.timeBonusText = Label ("TimeBonus");
		gm.totalEarningText = Label ("TotalEarning");
		for (int i = 0; i < targets; i++) {
			var t = new GameObject ("Target" + i, typeof (Target), typeof (BoxCollider), typeof (AudioSource)) { tag = "Target" };
			new GameObject ("Mesh", typeof (MeshRenderer)).transform.SetParent (t.transform);
			t.GetComponent<Target> ().particles = Hidden ("Particles");
		}
		var car = new GameObject ("Car", typeof (BoxCollider), typeof (CarNightLight)) { tag = "Car" };
		car.GetComponent<CarNightLight> ().lights = Hidden ("Lights");
		new GameObject ("LevelLabel", typeof (Text), typeof (Animator), typeof (LevelText));
		Engine.Start ();
		return gm;
	}

	// The car drives into target i; the trigger fires only while its collider is enabled.
	public static void Drive (int i) {
		// Only active targets come back, in creation order, so i counts among them; an i past the
		// end throws IndexOutOfRangeException.
		var target = GameObject.FindGameObjectsWithTag ("Target")[i];
		if (target.GetComponent<BoxCollider> ().enabled) {
			target.SendMessage ("OnTriggerEnter", Find<CarNightLight> ().GetComponent<BoxCollider> ());
		}
	}

	/// <summary>
	/// Each frame is one second scaled by Time.timeScale, so at timeScale 0 Wait(3) runs three
	/// Updates without moving Time.time.
	/// </summary>
	public static void Wait (int frames) {
		for (; frames > 0; frames--) {
			Engine.Step (1);
		}
	}

	// What the screen shows: the active objects with their label texts.
	static void Show () {
		foreach (var g in Engine.objects.Where (g => g.activeSelf)) {
			var text = g.GetComponent<Text> ()?.text;
			Console.WriteLine ("  " + g.name + (text == null ? "" : ": " + text));
		}
	}

	static void Main () {
		Title ();
		Show ();
		// The Show in the loop's step runs after every line, even one skipped by continue; input
		// ends when ReadLine gives null.
		for (string line; (line = Console.ReadLine ()) != null; Show ()) {
			// The appended exit makes a blank line one word long and gives a bare exit the
			// argument exit; "exit yes" becomes [exit, yes, exit].
			var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries).Append ("exit").ToArray ();
			if (w.Length == 1) {
				continue;
			}
			// After a load only one of the two exists, so the null-conditional calls let commands
			// meant for the other scene do nothing.
			var menu = Find<TitleMenu> ();
			var gm = Find<GameManager> ();
			switch (w[0]) {
			case "title": Title (); break;
			case "level": Level (int.Parse (w[1]), int.Parse (w[2]), float.Parse (w[3])); break;
			case "play": menu?.Play (); break;
			case "more": menu?.More (); break;
			case "unbanner": Find<AdsManager> ()?.DestroyBanner (); break;
			case "exit":
				menu?.Exit (w[1]);
				gm?.ExitDialog (w[1]);
				break;
			case "start": gm?.StartLevel (); break;
			case "drive": Drive (int.Parse (w[1])); break;
			case "wait": Wait (int.Parse (w[1])); break;
			case "pause": gm?.PauseLevel (); break;
			case "resume": gm?.ResumeLevel (); break;
			case "restart": gm?.RestartLevel (); break;
			case "next": gm?.NextLevel (); break;
			case "vehicle": gm?.SelectVehicle (); break;
			}
		}
	}
}
