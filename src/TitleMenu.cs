/*
 * Title screen buttons: each plays the click sound if present; Play loads vehicle selection behind
 * the loading overlay, More opens a store page, and Exit confirms or dismisses a quit dialog.
 */
using UnityEngine;

public class TitleMenu : MonoBehaviour {

	public GameObject exitDialog;

	public GameObject loading;

	public AudioSource click;
	// Use this for initialization
	void Start () {
		click = GetComponent<AudioSource> ();
		AdsManager.Instance.ShowAdMobBaner ();

	}
	
	public void Play(){



		if (click != null) {
			click.Play ();
		}

		loading.SetActive (true);

		Application.LoadLevel ("VehicleSelection");

		}

	public void More(){

		if (click != null) {
			click.Play ();
		}
	
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio");


	}

	/// <summary>
	/// Any string other than "yes" or "no" opens the dialog.
	/// </summary>
	public void Exit(string x){


		if (click != null) {
			click.Play ();
		}

		if (x == "yes") {
		
			Application.Quit ();
		} else if(x== "no"){
			exitDialog.SetActive(false);
		}
		else{
		
			exitDialog.SetActive(true);
		}

	}
}
