/*
 * Sets the lights object on or off once, when the scene starts.
 */
using UnityEngine;

public class CarNightLight : MonoBehaviour
{
	public GameObject lights;

	void Start()
	{
		// Scene index 13 or higher shows the lights; 12 or lower hides them.
		if(Application.loadedLevel > 12)
		{
			lights.SetActive(true);
		}else{
			lights.SetActive(false);
		}
	}
}
