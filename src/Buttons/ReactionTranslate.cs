/*
 * Moves the target from positionBegin to positionEnd with an eased, delayed tween, or puts it at
 * positionEnd when instant.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;

public class ReactionTranslate : UIReaction{
	
	public EaseType ease;
	public float time;
	public float delay;
	public Vector3 positionBegin = Vector3.zero;
	public Vector3 positionEnd = Vector3.zero;
	
	
	public override void onCalled(GameObject go, bool instant)
	{
		if(!instant)
		{
			// Equal z values mean depth is not animated, so both take the target's current z. For
			// example, both 0 with the target at z 5 tweens at z 5. The fields are overwritten, so
			// later calls keep that z.
			if(positionBegin.z == positionEnd.z)
			{
				Vector3 pos = go.transform.localPosition;
				positionBegin.z = positionEnd.z = pos.z;
			}
			go.transform.localPosition = positionBegin;
			TweenParms parms = new TweenParms();
			parms.Ease(ease);
			parms.Prop("localPosition", positionEnd);
			parms.Delay(delay);
			preventTweenOverlap(go, Tween.to(go.transform, time, parms, ActiveState.Generic));
		}
		else
		{
			preventTweenOverlap(go, null);
			go.transform.localPosition = positionEnd;
		}
	}
}
