/*
 * An ice block frozen onto a target. init2 shows the cube, and after range ticks base.finishEffect
 * unsubscribes and pools it. The overridden finishEffect instead cracks the ice and shakes the
 * target right, left and back. At tick 39 it shakes the target up, and at tick 45 it shatters.
 */
using UnityEngine;
using Holoville.HOTween;

public class IceCube : FollowingEffect {

	private Vector3 icePos;

	protected override void onFinishGame (){
		base.onFinishGame();
		// finishEffect has just scheduled the shatter; while the puppet is still active, the cube
		// shatters at once instead.
		if (this.pup.isActive){
			this.shatter();
		}
	}
	public override void init2(Transform toFol, float range){
		this.spr.SetSprite("iceCube0");
		this.toFollow = toFol;
		this.diff = this.transform.position - toFol.position;
		// This calls base.finishEffect directly, so the timed end pools the cube without the crack
		// and shake sequence.
		this.pup.WaitToDo(base.finishEffect , (int)range);
	}

	public override void finishEffect(){
		this.spr.SetSprite("iceCubeAboutToShatter");

		Pooled.instantiate("particles/iceShattersSmall").GetComponent<NormalParticleExplosion>().explode(this.transform , Vector3.zero, false);
		AudioController.Play("Frost Bomb Crack");

		// The home position is captured before shaking, and each shake returns to it, so the
		// target ends where it started.
		this.icePos = this.toFollow.position;
		this.shakeMyIce1();
		this.pup.WaitToDo(this.shakeMyIceUp , 39);
		this.pup.WaitToDo(this.shatter , 45);
	}

	void shatter(){
		Pooled.instantiate("particles/iceShatters").GetComponent<NormalParticleExplosion>().explode(this.transform , Vector3.zero, false);
		AudioController.Play("Frost Bomb Shatter");
		this.pool.pool();
	}

	void shakeMyIce1(){
		// The target moves 3 units right, then 6 left (3 left of start), then back to icePos, with
		// each step taking 0.05 seconds.
		this.pup.Tween(this.toFollow , 0.050f, new TweenParms().Prop("position", this.toFollow.position + new Vector3(3 , 0 , 0)).Ease(EaseType.EaseOutBack).OnComplete(this.shakeMyIce2) ,  "frozenShakeMyIce");
	}
	void shakeMyIce2(){
		this.pup.Tween(this.toFollow , 0.050f, new TweenParms().Prop("position", this.toFollow.position + new Vector3(-6 , 0 , 0)).Ease(EaseType.EaseOutBack).OnComplete(this.shakeMyIceToInitialPos) ,  "frozenShakeMyIce");
	}

	void shakeMyIceToInitialPos(){
		this.pup.Tween(this.toFollow , 0.050f, new TweenParms().Prop("position", this.icePos).Ease(EaseType.EaseOutBack) ,  "frozenShakeMyIce");
	}

	void shakeMyIceUp(){
		this.pup.Tween(this.toFollow , 0.050f, new TweenParms().Prop("position", this.toFollow.position + new Vector3(0 , 3 , 0)).Ease(EaseType.EaseOutBack).OnComplete(this.shakeMyIceToInitialPos) ,  "frozenShakeMyIce");
	}
}
