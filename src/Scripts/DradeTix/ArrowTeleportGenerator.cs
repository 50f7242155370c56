/*
 * Spawns a pooled ArrowTeleport at this position every 25 Puppet delay units, aims it and
 * broadcasts "readyToMoveArrow" so the new arrow starts moving. Each spawn reschedules the next
 * under the same instance-based name, which lets the cycle be cancelled and restarted.
 */
using UnityEngine;

public class ArrowTeleportGenerator : MonoBehaviour {

	[SerializeField] private bool fromTeleportOut;
	private int instanceID;
	private int arrowGenPacing;
	private Puppet pup;


	private void Awake() {
		pup = GetComponent<Puppet>();
		instanceID = this.gameObject.GetInstanceID();
		arrowGenPacing = 25;
	}

	private void Start() {
		// Only exit-side generators listen for the pop-out message.
		if(fromTeleportOut) {pup.Listen("fadeOutNowCauseSomeoneJustPopedOut", stopGeneratingArrows);}
		pup.WaitToDo(startGeneratingArrows, arrowGenPacing, "ArrowGenerator" + instanceID);
	}
	private void createArrow() {
		GameObject arrow = Pooled.instantiate("ArrowTeleport");
		arrow.transform.position = this.transform.position;
		
		int aTeDestinationNum;
		if(fromTeleportOut) {
			arrow.GetComponent<ArrowTeleport>().fromTeleportOut = true;
			arrow.GetComponent<tk2dSprite>().scale = new Vector3(0.75f, 1, 1);
			// Exit arrows point toward TeleportOut.currentDest.
			aTeDestinationNum = TeleportOut.currentDest;
		}
		else {
            // Entry arrows point inward: those left of x 640 go right (1), the rest go left (3).
            if (this.transform.position.x < 640) {aTeDestinationNum = 1;}
		    else {aTeDestinationNum = 3;}
		}
		arrow.transform.localEulerAngles = setMyRotation(aTeDestinationNum);
		arrow.GetComponent<ArrowTeleport>().myDirection = aTeDestinationNum;

		// The broadcast moves every arrow still listening, which here is the one just created.
		GameMaster.caller.Call("readyToMoveArrow");
	}
	private Vector3 setMyRotation(int direction) {
		switch(direction) {
			// Rotation about z that matches the ArrowTeleport directions; unknown directions get
			// 0.
			case 0:
				return new Vector3(0, 0, 0);
			case 1:
				return new Vector3(0, 0, 90*3);
			case 2:
				return new Vector3(0, 0, 90*2);
			case 3:
				return new Vector3(0, 0, 90*1);
		}
		return new Vector3(0, 0, 0);
	}
	
	private void startGeneratingArrows() {
		createArrow();
		pup.WaitToDo(startGeneratingArrows, arrowGenPacing, "ArrowGenerator" + instanceID);
	}

	private void stopGeneratingArrows(){
		// Replaces the pending spawn with one 15 units away, after which the regular pacing of 25
		// resumes.
		pup.CancelWaitToDo("ArrowGenerator" + instanceID);
		pup.WaitToDo(startGeneratingArrows, 15, "ArrowGenerator" + instanceID);
	}
	
}
