/*
 * Plays a one-shot pulse pinned to a followed transform and pools itself when the tween ends.
 * init2 shrinks a faint full-size sprite to nothing while it fades in, and init3 grows it from
 * zero while it fades out.
 */
using UnityEngine;
using Holoville.HOTween;

public class Attract : FollowingEffect {

	public virtual void init2(Transform toFol, float range){
		this.toFollow = toFol;
		this.diff = this.transform.position - toFol.position;
		this.spr.color = new Color(1f , 1f , 1f , 0.05f);
		this.spr.scale = new Vector3(1f , 1f , 1f);
		// Completion calls finishEffect, which pools the object, so the pulse lasts 0.33 seconds.
		this.pup.Tween(this.spr , 0.33f , new TweenParms().Prop("scale", new Vector3(0f , 0f , 1f)).Prop("color", new Color(1f , 1f , 1f , 0.8f)).Ease(EaseType.EaseOutCubic).OnComplete(finishEffect) ,  "showArea");
	}
	public virtual void init3(Transform toFol, float range){
		this.toFollow = toFol;
		this.diff = this.transform.position - toFol.position;
		this.spr.color = new Color(1f , 1f , 1f , 0.8f);
		this.spr.scale = new Vector3(0f , 0f , 1f);
		this.pup.Tween(this.spr , 0.33f , new TweenParms().Prop("scale", new Vector3(1f , 1f , 1f)).Prop("color", new Color(1f , 1f , 1f , 0.01f)).Ease(EaseType.EaseOutCubic).OnComplete(finishEffect) ,  "showArea");
	}
}
