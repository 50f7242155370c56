/*
 * Resets the target to defaultScale, then tweens it to scale, or jumps straight there when instant
 * or when time is zero or less.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;

public class ReactionScale : UIReaction{
	
	public EaseType ease;
	public float time;
	public bool beginWithScale0;

	private Vector3 defaultScale;
	public Vector2 scale = Vector3.one;
	public float overshoot = 1.70158f;
	
	protected override void Awake()
	{
		if(beginWithScale0)
		{
			// beginWithScale0 makes each play grow from zero width and height.
			defaultScale = new Vector3(0,0,transform.localScale.z);
		}
		else defaultScale = transform.localScale;
	}

	public override void onCalled(GameObject go, bool instant)
	{
		Vector3 vScale = scale;
		// scale is 2D, so depth scale is taken from this component's own transform.
		vScale.z = transform.localScale.z;
		// Resetting first makes every call replay from the same starting size.
		go.transform.localScale = defaultScale;
		if(!instant && time > 0)
		{
			TweenParms parms = new TweenParms();
			parms.Ease(ease, overshoot);
			parms.Prop("localScale", vScale);
			preventTweenOverlap(go, Tween.to(go.transform, time, parms, ActiveState.Generic));
		}
		else
		{
			preventTweenOverlap(go, null);
			go.transform.localScale = vScale;
		}
	}
}
