/*
 * Registers each reel item with the SlotLane on its parent during Awake, before that lane's Start
 * builds its item list.
 */
using UnityEngine;

public class SlotLaneItem : MonoBehaviour {

	float positionForLoop = -200;

	
	void Awake(){
		SlotLane scl = transform.parent.GetComponent<SlotLane>();
		scl.register(this);
	}
}
