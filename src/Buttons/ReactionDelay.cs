/*
 * Waits delay seconds by tweening the target's localPosition to its current value, so nothing
 * moves, and hands that tween to preventTweenOverlap.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;

public class ReactionDelay : UIReaction{
	
	public float delay;
	
	public override void onCalled(GameObject go, bool instant)
	{
		if(!instant)
		{
			TweenParms parms = new TweenParms();
			parms.Prop("localPosition", go.transform.localPosition);
			preventTweenOverlap(go, Tween.to(go.transform, delay, parms, ActiveState.Generic));
		}
		else
		{
			preventTweenOverlap(go, null);
		}
	}
}
