/*
 * Tweens the target's local z rotation to rotation degrees with the chosen ease over time, or sets
 * it at once when instant.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;

public class ReactionRotation : UIReaction{
	
	public float beginRotation;
	public float rotation;
	public EaseType ease;
	public float time;

	public override void onCalled(GameObject go, bool instant)
	{
		if(!instant)
		{
			// A nonzero beginRotation first sets a world rotation on this component's own
			// transform; a zero value skips this step.
			if(beginRotation != 0)base.transform.rotation = Quaternion.Euler(new Vector3(0,0,beginRotation));
			TweenParms parms = new TweenParms();
			parms.Ease(ease);
			parms.Prop("localRotation", Quaternion.Euler(new Vector3(0,0,rotation)));
			preventTweenOverlap(go, Tween.to(go.transform, time, parms, ActiveState.Generic));
		}
		else
		{
			preventTweenOverlap(go, null);
			go.transform.localRotation = Quaternion.Euler(new Vector3(0,0,rotation));
		}
	}
}
