/*
 * Starts an egg cycle unless the mode is one of the two Explosive Goat modes. In those modes it
 * only schedules its identifier to disappear.
 */
using UnityEngine;

public class EggDispenser : MonoBehaviour {
	
	public FollowingEgg myEgg;
	public AIidentifier myIder;
	
	void Start () {
	
		myIder = GetComponent<AIidentifier>();
		if(FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat"){
		
		} else {
			// The first "startPower" event creates the egg, and makeAnEgg then removes this
			// listener.
			GameMaster.caller.Listen("startPower", makeAnEgg);
		}
		
		PuppetMaster.WaitToDo(myIder.disappear, 10);
	}
	
	void makeAnEgg(){
	
		// At most one egg exists at a time. The egg clears myEgg when it is taken, and loseEgg
		// later makes a replacement.
		if(myEgg != null) return;
	
		GameMaster.caller.CancelListen("startPower", makeAnEgg);
	
		GameObject eg = Pooled.instantiate("hatchingEgg");
		myEgg = eg.GetComponent<FollowingEgg>();
		// The egg appears 10 units below the dispenser and 10 units further back in z.
		myEgg.transform.position = transform.position + new Vector3(0, -10, 10);
		myEgg.myDispenser = this;
		myEgg.init2();
	}
	
	public void loseEgg(){
	
		makeAnEgg();
	}
	
	internal void eggTaken ()
	{
		myIder.disappear();
	}
}
