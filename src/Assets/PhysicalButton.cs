/*
 * A button pressed by dashing into it. touch calls the UI function named in the inspector and
 * blocks repeat presses until the cooldown wait ends. When the static feedback flag is set, it
 * also bumps the button 10 units along its negative up axis and back, then clears the flag.
 */
using UnityEngine;
using Holoville.HOTween;

public class PhysicalButton : DashReacter {
	Puppet pup;
	bool cooldowning;

	[SerializeField]
	string function;

	Vector3 origPos;

	public static bool feedback;

	void Awake(){
		pup = GetComponent<Puppet>();
		origPos = transform.localPosition;
	}

	public override string touch(MainChar mChar, Vector3 normal){
		// A press during cooldown does nothing; both paths return an empty string.
		if(cooldowning) return string.Empty;
		cooldowning = true;
		pup.WaitToDo(stopCoolDown, 12);

		Vector3 toPos = origPos + transform.up * -10;

		UI.callFromString(function);

		if(feedback){
			pup.Tween(transform, .05f,
			new TweenParms().Prop("localPosition", toPos).Ease(EaseType.EaseOutQuad).
			OnComplete(comeBack), "bump");
			// feedback is cleared after one bump, so it must be set again before the next press
			// animates.
			feedback = false;
		}

		return string.Empty;
	}

	void comeBack(TweenEvent p_callbackData){
		pup.Tween(transform, .18f,
		new TweenParms().Prop("localPosition", origPos).Ease(EaseType.EaseInQuad), "bump");
	}

	void stopCoolDown(){
		cooldowning = false;
	}
}
