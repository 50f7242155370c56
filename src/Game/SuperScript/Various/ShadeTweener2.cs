/*
 * Tints a level element green through its ColorUnifier. In Collector mode it is plain white.
 * Otherwise it listens for explodeLevel and startPower and starts at a brighter green.
 */
using UnityEngine;
using Holoville.HOTween;

public class ShadeTweener2 : MonoBehaviour {
	
	Puppet pup;
	ColorUnifier col;
	
	void Start () {
		col = GetComponent<ColorUnifier> ();	
		
		if (FPI.sessionStats.currentMode == "Collector") {
			col.color = new Color (1f, 1f, 1f, 1f);
		} else {
			GameMaster.caller.Listen ("explodeLevel", endShade);
			GameMaster.caller.Listen ("startPower", beginShade);
			pup = GetComponent<Puppet> ();
			col.color = new Color (0.5921569f, 0.69803923f, 0.21960784f, 1f);
		}
	}
	
	void beginShade(){
		// Starting at near-black, it waits 0.3 seconds and then eases over three seconds to a
		// darker green than the starting tint.
		col.color = new Color (0.03f, 0.03f, 0.03f, 1f);
		pup.Tween (col, 3f, new TweenParms ().Prop ("color", new Color(0.49756098f, 0.58536583f, 0.18048781f, 1f) ).Ease (EaseType.EaseInOutQuad).Delay(0.3f), "beginShade");
	}
	
	
	void endShade(){
	}
	


}
