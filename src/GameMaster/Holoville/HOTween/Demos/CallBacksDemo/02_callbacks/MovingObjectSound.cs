/*
 * Plays a door-closing sound each time this object's MovingElement caller raises close.
 */
using UnityEngine;

public class MovingObjectSound : MonoBehaviour {

	Caller caller; 

	// Use this for initialization
	void Start () {

		caller = GetComponent<MovingElement> (). caller;

		caller.Listen ("close", onClose);
	}

	void onClose(){
		AudioController.Play ("env_fordoorclose_001");
	}
	
}
