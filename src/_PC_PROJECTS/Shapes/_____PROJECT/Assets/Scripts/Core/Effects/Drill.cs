/*
 * A thin wrapper that plays the drilling or stopDrilling animation and returns the object to its
 * pool, using components cached in Awake.
 */
using UnityEngine;

public class Drill : MonoBehaviour {
	private Pooled pool;
	private tk2dSpriteAnimator anim;

	void Awake(){
		this.pool = this.GetComponent<Pooled>();
		this.anim = this.GetComponent<tk2dSpriteAnimator>();
	}
	internal void deactivate(){
		anim.Play("stopDrilling");
	}
	internal void activate(){
		anim.Play("drilling");
	}
	internal void getPooled(){
		this.pool.pool();
	}
}
