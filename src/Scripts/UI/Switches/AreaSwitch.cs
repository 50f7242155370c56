/*
 * Turns the switch on when the mainChar-tagged toucher enters its area and off once every tracked
 * collider has left. With triggerOnExit it turns on at the first exit instead. onDash chooses
 * which message counts: weakCollision when set, collectibleCollision otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
public class AreaSwitch : BaseSwitch {
	/// <summary>
	/// The same collider may be added twice, and each exit removes only one entry.
	/// </summary>
	private List<Collider> collidingColliders = new List<Collider>();
	[SerializeField]
	private bool triggerOnExit;
	private bool alreadyTurnedOn = false;
	
	[SerializeField]
	protected bool onDash = false;
	
	void collectibleCollision(CollisionInfo inf){
		if(onDash)
			return;
		if(inf.tag == "mainChar"){
			if(!triggerOnExit){
			
				turnOn();
			}
			
			collidingColliders.Add(inf.toucher.collider);
		}
	}
	
	
	void weakCollision(CollisionInfo inf){
		if(!onDash)
			return;
		if(inf.tag == "mainChar"){
			if(!triggerOnExit){
			
				turnOn();
			}
			
			collidingColliders.Add(inf.toucher.collider);
		}
	}
	
	
	void OnTriggerExit(Collider other){
		ColliderContainer coll = other.GetComponent<ColliderContainer>();
		if(coll){
			Collider mediator = coll.mediator.collider;
			if(collidingColliders.Contains(mediator)){
				collidingColliders.Remove(mediator);
				
				if(collidingColliders.Count <= 0){
					
					alreadyTurnedOn = false;
					
					if(!triggerOnExit)
					{
		
						turnOff();
					}
				}
				
				if(triggerOnExit && !alreadyTurnedOn){
				
					turnOn();alreadyTurnedOn = true;
				}
			}
		}
	}
}
