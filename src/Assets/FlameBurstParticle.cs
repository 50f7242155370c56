/*
 * Runs a short flame puff. init must run first to cache the components. init2 aims the puff along
 * a slightly jittered direction at 10 units per update, picks random flame frames and pools the
 * puff after 10 time units.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class FlameBurstParticle : MonoBehaviour, IPoolable{

	Puppet pup;
	
	tk2dSprite sprYellow, sprOrange;
	
	float vX, vY;
	
	Pooled pool;
	
	public void init () {
		
		pool = GetComponent<Pooled>();
		pup = GetComponent<Puppet>();
		
		sprYellow = GetComponent<tk2dSprite>();
		sprOrange = transform.FindChild("back").GetComponent<tk2dSprite>();
	}
	
	public void init2(Vector3 direction){
	
		direction.Normalize();
		
		// The jitter of ±0.1 is added after normalizing, and the vector is normalized again so the
		// speed stays exactly 10.
		direction += new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f));
		
		direction.Normalize();
		
		vX = direction.x*10;
		vY = direction.y*10;
		
		pup.SetUpdate(update, "update");
		pup.WaitToDo(kill, 10);
		
		// The integer Range picks frame suffix 0, 1 or 2.
		sprYellow.SetSprite("FIRE_BALL_yellow_00" + UnityEngine.Random.Range(0, 3));
		sprOrange.SetSprite("FIRE_BALL_orange_00" + UnityEngine.Random.Range(0, 3));
	}
	
	void update(){
	
		transform.position += new Vector3(vX, vY, 0);
	}
	
	void kill(){
	
		pool.pool();
	}

	public void similiInit () {
	}
}
