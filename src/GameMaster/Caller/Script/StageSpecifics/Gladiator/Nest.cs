/*
 * Calls the global nestTouched event when a MainChar carrying the goat collides with the nest.
 */
using UnityEngine;

public class Nest : MonoBehaviour {


	void collectibleCollision(CollisionInfo inf){
		MainChar mChar = inf.toucher.GetComponent<MainChar>();
		Debug.Log (" touche");
		if (mChar && mChar.hasTheGoat) {
			GameMaster.caller.Call ("nestTouched");
		}
	}

}
