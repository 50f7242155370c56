/*
 * Fires the switch when the main character crosses the area from one side to the other. The entry
 * side is stored per collider on contact. On exit it is compared with the exit side, and a
 * crossing schedules turnOn2 after 5 under a random key. If the same collider touches again first,
 * that call is cancelled and its entry side restored.
 */
using UnityEngine;
using System.Collections.Generic;
public class OneWayAreaSwitch : BaseSwitch {
	private Dictionary<Collider,float> collidingColliders = new Dictionary<Collider,float>();
	[SerializeField]
	private bool vertical = false;
	[SerializeField,Range(-1,1)]
	private int oneWayOnly =0;
	private bool alreadyTurnedOn = false;
	
	private Collider triggerrer;
	private string myId;
	private float theV;
	
	public bool needsGoat=false;
	
	void collectibleCollision(CollisionInfo inf){
		if(inf.tag == "mainChar"){
			MainChar mainChar = inf.toucher.GetComponent<MainChar>();
			if(needsGoat && !mainChar.hasTheGoat){
				return;
			}
			float rightDirection;
			if(vertical){
				// The toucher's center minus its velocity is compared with the switch center; -1
				// means it came from the greater side. Example: center 95 with velocity 5 against
				// a switch at 100 gives 90, so the result is 1.
				rightDirection = inf.toucher.collider.bounds.center.y - inf.toucher.rigidbody.velocity.y > collider.bounds.center.y ? -1:1;
			}else{
				rightDirection = inf.toucher.collider.bounds.center.x - inf.toucher.rigidbody.velocity.x > collider.bounds.center.x ? -1:1;
			}
			// oneWayOnly of 1 or -1 accepts only entries with that sign; 0 accepts both.
			if(oneWayOnly !=0 && (rightDirection > 0 != oneWayOnly > 0)){
				return;
			}
			if(!collidingColliders.ContainsKey(inf.toucher.collider)){
				collidingColliders.Add(inf.toucher.collider,rightDirection);
			}else{
				collidingColliders[inf.toucher.collider] = rightDirection;
			}
			
			if(inf.toucher.collider == triggerrer){
				collidingColliders[inf.toucher.collider] = theV;
				PuppetMaster.getStaticPuppet(ActiveState.Play).CancelWaitToDo(myId);
			}
		}
	}
	
	
	
	void OnTriggerExit(Collider other){
	
		ColliderContainer coll = other.GetComponent<ColliderContainer>();
		if(coll){
			Collider mediator = coll.mediator.collider;
			if(collidingColliders.ContainsKey(mediator)){
				float dir = collidingColliders[mediator];
				float rightDirection;
				if(vertical){
				
					rightDirection = mediator.bounds.center.y > collider.bounds.center.y ? -1:1;
				}else{
					rightDirection = mediator.bounds.center.x > collider.bounds.center.x ? -1:1;
				}
				
				// Crossing means the sides differ. Example: an entry with 1 that leaves at x 112
				// past a switch at 100 gives -1, which counts as a crossing.
				bool turnedOn = !(dir == rightDirection);
				collidingColliders.Remove(mediator);
				
				if(turnedOn && !alreadyTurnedOn){
				
					triggerrer = mediator;
					myId = Random.value.ToString();
					PuppetMaster.WaitToDo(turnOn2,5,myId,ActiveState.Play);
					alreadyTurnedOn = true;
					
					theV = dir;
				}
					
				if(collidingColliders.Count <= 0){
					alreadyTurnedOn = false;
				}
				
			}
		}
	}
	
	void turnOn2(){
		turnOn();
		
		triggerrer = null;
	}
	
	internal void resetGoatGate ()
	{
		collidingColliders = new Dictionary<Collider, float>();
		reset();
	}
}
