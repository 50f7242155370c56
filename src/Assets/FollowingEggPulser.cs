/*
 * Runs the ring effect around an egg. init2 snaps it to the egg and plays an intro: grow to 0.7,
 * expand to 2.5 while fading, then wait 30 units before pulses are allowed. After canCol adds the
 * listener, each "makeAPulse" event expands a ring from just below the egg's scale to 1.3 times it
 * and fades it. pulsePool removes the listener and ends the effect.
 */
using UnityEngine;
using Holoville.HOTween;

public class FollowingEggPulser : FollowingEffect {

	bool canPulse;
	
	int inst;
	
	public override void init2(Transform toFol, float range)
	{
		GameMaster.caller.Listen("destroyRemains", onFinishGame);
		
		inst = GetInstanceID();
		// Clears the follow update, so the ring stays where it was placed.
		pup.SetUpdate(null, "mainUpdate");
		toFollow = toFol;
		diff = transform.position - toFol.position;
		spr = GetComponent<tk2dSprite>();
		transform.position = toFol.position;
		
		canPulse = false;
		appear();
	}
	
	void pulse()
	{
		if(canPulse)
		{
			// The ring starts 0.99 below the egg's scale and grows to 1.3 times it. A rank-2 egg
			// at scale 2 pulses from 1.01 to 2.6.
			transform.localScale = new Vector3(toFollow.localScale.x-0.99f,toFollow.localScale.x-0.99f,1);
			spr.color = new Color(1,1,1,1);
			pup.Tween(transform, 1f, new TweenParms().Prop("localScale", new Vector3(toFollow.localScale.x*1.3f, toFollow.localScale.x*1.3f, 1f)).Ease(EaseType.EaseOutExpo),"gemPulse" + inst);
			pup.Tween(spr, 0.9f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutCubic).Delay(0.1f), "gemChangeColor" + inst);
		}
	}
	
	public void pulsePool()
	{
		// The listener is removed before the effect ends, so later "makeAPulse" calls do not reach
		// a pooled ring.
		GameMaster.caller.CancelListen("makeAPulse", pulse);
		transform.localScale = Vector3.zero;
		finishEffect();
	}
	
	public void addPulserListener()
	{
		GameMaster.caller.Listen("makeAPulse", pulse);
	}
	
	void appear()
	{
		transform.localScale = Vector3.zero;
		spr.color = new Color(1,1,1,0);
		pup.Tween(transform, 0.55f, new TweenParms().Prop("localScale", new Vector3(0.7f,0.7f,1)).Ease(EaseType.EaseOutBack, 2f).OnComplete(firstPulse),"gemPulse" + inst);
		pup.Tween(spr, 0.45f, new TweenParms().Prop("color", new Color(1,1,1,0.6f)).Ease(EaseType.EaseOutCubic), "gemChangeColor" + inst);
	}
	
	void firstPulse()
	{
		pup.Tween(transform, 0.7f, new TweenParms().Prop("localScale", new Vector3(2.5f,2.5f,1)).Ease(EaseType.EaseOutExpo).OnComplete(canNowPulse),"gemPulse" + inst);
		pup.Tween(spr, 0.65f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutCubic), "gemChangeColor" + inst);
	}
	
	void canNowPulse()
	{
		// Pulses are ignored until 30 units after the intro, even if the listener was added
		// earlier.
		pup.WaitToDo(
		delegate {
		
			canPulse = true;
			
		}, 30);
	}
}
