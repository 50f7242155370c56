using UnityEngine;
using Holoville.HOTween;

// Flashes the sprite of its object (else of its first child, as on a ranking avatar): it takes a colour at once
// and fades back to defaultColor (through the Puppet beside it).
public class Flasher : MonoBehaviour {
	public Color defaultColor;
	tk2dBaseSprite spr;
	Puppet pup;

	void Awake(){
		spr = GetComponentInChildren<tk2dBaseSprite>();
		pup = GetComponent<Puppet>();
		defaultColor = spr.color;
	}

	public void flash(Color c, float duration){
		spr.color = c;
		pup.Tween(spr, duration, new TweenParms().Prop("color", defaultColor), "flash");
	}
}
