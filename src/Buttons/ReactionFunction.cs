/*
 * Calls, by reflection, the public FPI method named by function and passes the target's UI
 * component, either at once or after delay seconds.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;
using System.Reflection;

public class ReactionFunction : UIReaction{

	public string function;
	public float delay;
	private MethodInfo CF;
	
	void Awake()
	{
		overrideBaseBehavior = false;
		// The method is resolved once, so FPI.instance must already exist when Awake runs.
		CF = FPI.instance.GetType().GetMethod(function);
	}

	public override void onCalled(GameObject go, bool instant)
	{
		if(!instant)
		{
			if(delay > 0)
			{
				TweenParms parms = new TweenParms();
				parms.Prop("localPosition", go.transform.localPosition);
				// The near-zero tween on an unchanged position serves only as a timer; the call
				// happens on its update after the delay.
				parms.OnUpdate(()=>{
					CF.Invoke(FPI.instance, new object[]{go.GetComponent<UI>()});
				});
				parms.Delay(delay);
				preventTweenOverlap(go, Tween.to(go.transform, 0.0001f, parms, ActiveState.Generic));
			}
			else
			{
				CF.Invoke(FPI.instance, new object[]{go.GetComponent<UI>()});
			}
		}
		else
		{
			preventTweenOverlap(go, null);
		}
	}
}
