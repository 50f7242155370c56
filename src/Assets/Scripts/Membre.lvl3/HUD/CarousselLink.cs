/*
 * Passes Horizontal(dir) input on to the child Caroussel.
 */
using UnityEngine;

public class CarousselLink : MonoBehaviour {
	Caroussel car; 

	void Awake () {
		car = GetComponentInChildren<Caroussel>();
	}
	void Horizontal(int dir){
		car.onControl(dir);
	}

}
