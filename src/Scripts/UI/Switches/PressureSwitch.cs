/*
 * Works as a pressure plate. A collision presses it when its first contact normal nearly cancels
 * transform.up (the sum is shorter than 0.5); the switch turns on and the collider is tracked.
 * Exits from a child trigger, passed on through onCollisionExit, release it once no tracked
 * collider remains.
 */
using UnityEngine;
using System.Collections.Generic;
public class PressureSwitch :BaseSwitch{
	List<Collider> collidingColliders = new List<Collider>();
	
	void OnCollisionEnter(Collision col){
		
		Debug.Log(col.collider.gameObject.layer);
		if((col.contacts[0].normal + transform.up).magnitude<0.5f){
			turnOn();
			if(!collidingColliders.Contains(col.collider)){
				Debug.Log("enter  " + col.collider.name);
				collidingColliders.Add(col.collider);
			}
		}
		
	}

	internal void onCollisionExit (Collider col)
	{
		Debug.Log(col.collider.gameObject.layer);
		Debug.Log("exit "+col.name);
		Debug.Log(collidingColliders.Contains(col)+ " "+collidingColliders.Count);
		if(collidingColliders.Contains(col)){
			collidingColliders.Remove(col);
			if(collidingColliders.Count <=0){
				Debug.Log(" momm");
				turnOff();
			}
		}
	}
}
