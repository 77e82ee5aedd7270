/*
 * Shows the current scene index as the level label and plays "Night" above index 12, otherwise
 * "Day".
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelText : MonoBehaviour {



	// Use this for initialization
	void Start () {

		GetComponent<Text> ().text = "Level: " + Application.loadedLevel;
	
		if (Application.loadedLevel > 12) {
			
			GetComponent<Animator> ().Play ("Night");
		} 

		else {
			
			GetComponent<Animator> ().Play ("Day");

		}
	}
	
	

}
