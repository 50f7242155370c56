/*
 * Coin burst that starts at scale 2×lvl in col and, over 0.3, shrinks to 0.5×lvl while fading to
 * transparent; for example, lvl 2 goes from 4 to 1.
 */
using UnityEngine;
using Holoville.HOTween;

public class CoinExplosion : FollowingEffect {
	public Color col;
	public int lvl;
	public virtual void init2 (Transform toFol, float range) {
		toFollow = toFol;
		// Offset from the followed transform at the moment of the call.
		diff = transform.position - toFol.position;
		spr.color = col;
		Color c = col;
		c.a = 0;
		spr.scale = new Vector3( 2*lvl, 2*lvl, 1);
		pup.Tween(	spr, 
		         0.3f,
		         new TweenParms().Prop("scale", new Vector3( 0.5f*lvl, 0.5f*lvl, 1)).Prop("color", c).Ease(EaseType.EaseOutCubic),
		         "showArea");
	}
	
}
