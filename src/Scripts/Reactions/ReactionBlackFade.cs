/*
 * Darkens behind the target with UI.darkenBehind, or clears the darkening with UI.undarken when
 * removesDark is set.
 */
using UnityEngine;

public class ReactionBlackFade : UIReaction{
	
	public bool removesDark;

	public override void onCalled(GameObject go, bool instant)
	{
		overrideBaseBehavior = false;

		if(!removesDark) UI.darkenBehind(go, instant);
		else UI.undarken(instant);
	}
}
