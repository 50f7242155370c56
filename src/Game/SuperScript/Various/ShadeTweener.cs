/*
 * Tints a level element through its ColorUnifier. In Collector mode it stays plain white.
 * Otherwise it starts mid-grey, follows the global startPower event and returns to white on
 * explodeLevel.
 */
using UnityEngine;
using Holoville.HOTween;

public class ShadeTweener : MonoBehaviour {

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
			col.color = new Color (0.55f, 0.55f, 0.55f, 1f);
		}
	}

	void beginShade(){
		// Snapping to near-black first makes the delayed three-second ease always start from
		// darkness, whatever the colour was before.
		col.color = new Color (0.03f, 0.03f, 0.03f, 1f);
		pup.Tween (col, 3f, new TweenParms ().Prop ("color", new Color (0.75f, 0.75f, 0.75f, 1f)).Ease (EaseType.EaseInOutQuad).Delay(0.3f), "beginShade");
	}


	void endShade(){
		col.color = new Color (1f, 1f, 1f, 1f);
	}



}
