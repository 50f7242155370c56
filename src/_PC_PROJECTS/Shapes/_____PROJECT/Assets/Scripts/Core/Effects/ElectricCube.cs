/*
 * A timed follower that tints its shadow with the target's saturated colour, starts a blink and
 * pools itself after range ticks of its puppet.
 */
using UnityEngine;
using Holoville.HOTween;

public class ElectricCube : FollowingEffect {
	tk2dSprite shadow;
	BlinkingFlashInvisible blinker;

	public override void init (){
		base.init();
		this.shadow = this.transform.FindChild("shadow").GetComponent<tk2dSprite>();
		this.blinker = this.GetComponentInChildren<BlinkingFlashInvisible>();
	}

	public override void init2(Transform toFol, float range){
		GameMaster.caller.Listen("destroyRemains" , this.onFinishGame);
		this.shadow.color = toFol.GetComponent<MainChar>().SaturatedColor;
		this.blinker.Blink(1000 , 2 , 0);
		this.toFollow = toFol;
		this.diff = this.transform.position - toFol.position;
		// range is truncated to an int wait, so 90.7 gives 90.
		this.pup.WaitToDo(this.finishEffect , (int)range);
	}
}
