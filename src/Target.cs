/*
 * When a "Car"-tagged collider enters, hides the target, disables its collider so it scores once,
 * shows particles, plays a sound and raises GameManager's achieved count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Target : MonoBehaviour {

	public GameObject particles;

	void OnTriggerEnter(Collider c){
		Debug.Log ("collided");
		if (c.gameObject.tag == "Car") {
			Debug.Log("Collider truck: ");
				GetComponentInChildren<MeshRenderer> ().enabled = false;

				GetComponent<BoxCollider>().enabled = false;

				particles.SetActive(true);

			GetComponent<AudioSource>().Play();
			GameManager.Instance.achieved++;
		}
	}

}
