/*
 * A particle that shrinks to two thirds of its size, then brakes hard, spins faster and scales to
 * zero; update reports it alive only until a finish callback fires.
 */
using UnityEngine;
using Holoville.HOTween;

public class BlocParticles : BaseParticle {
	private Puppet pup;
	private bool highFriction;
	private Transform myTrans;
	private bool isFinished;

	void Awake(){
		this.myTrans = this.transform; 
		this.pup = this.GetComponent<Puppet>();
	}

	public override void begin(){
		this.pup.WaitToDo(this.beginHighFriction, 5);
		this.pup.Tween(this.myTrans , 0.12f , new TweenParms().Prop("localScale" , myTrans.localScale * 0.666f).OnComplete(finish) , "tween" + this.name);	
		// The flags are reset after the callbacks are scheduled, which is harmless because the
		// callbacks only fire later; begin can run again on the same object.
		this.highFriction = false;
		this.isFinished = false;
	}

	public override bool update(){
		if (this.highFriction){
			vX *= 0.8f;
			vY *= 0.8f;
			// Each update while braking, velocity drops 20% and rotation speed grows 7%: vX 10
			// becomes 8, then 6.4.
			vR *= 1.07f;
		}
		// Alive only while the base update says so and no finish callback has fired yet.
		return base.update () && !isFinished;
	}

	void beginHighFriction(){
		this.highFriction = true;
		pup.Tween(this.myTrans , 0.2f , new TweenParms().Prop("localScale" , new Vector3(0 , 0 , 0)).Delay(0.3f).OnComplete(this.finish) , "tween" + this.name);	

	}

	private void finish(){
		this.isFinished = true;
	}
}
