/*
 * Passes exits from this child trigger on to the PressureSwitch of its parent, found once in
 * Awake.
 */
using UnityEngine;

public class PressureUnswitch : MonoBehaviour {

	private PressureSwitch swtch;
	void Awake () {
		swtch = transform.parent.GetComponent<PressureSwitch>();
	}
	
	
	void OnTriggerExit(Collider col){
		swtch.onCollisionExit(col);
	}
}
