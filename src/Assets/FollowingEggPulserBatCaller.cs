/*
 * Broadcasts "makeAPulse" through GameMaster.caller after a Puppet wait of 150, and again after
 * every wait of 90 because each call reschedules itself.
 */
using UnityEngine;
///<summary> 
///Intended, semi-unique GameObject properties:
///Puppet
///</summary> 
public class FollowingEggPulserBatCaller : MonoBehaviour
{ 
	protected Puppet pup;
	
	void Start() 
	{ 
		pup = GetComponent<Puppet>();
		pup.SetUpdate(null,"mainUpdate");
		pup.WaitToDo(callAPulse,150);
	}
	
	private void callAPulse()
	{
		pup.WaitToDo(callAPulse,90);
		GameMaster.caller.Call("makeAPulse");
	}
}
