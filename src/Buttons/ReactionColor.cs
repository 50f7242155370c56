/*
 * Tints every tk2dBaseSprite under the target from colorStart to colorEnd with a HOTween, or sets
 * colorEnd at once when instant. HOTween tweens the color field of a ColorTween holder, and each
 * update step copies that value onto all the collected sprites.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;

public class ReactionColor : UIReaction{
	
	public EaseType ease;
	public float time;
	public Color colorStart = Color.white;
	public Color colorEnd = Color.white;
	public float overshoot = 1.70158f;

	public override void onCalled(GameObject go, bool instant)
	{
		if(!instant)
		{
			TweenParms parms = new TweenParms();
			// Overshoot is used by the back-style eases; 1.70158 is the usual Back constant.
			parms.Ease(ease, overshoot);
			parms.Prop("color", colorEnd);
			//by color, we actually mean property named color
			ColorTween colorTween = new ColorTween();
			colorTween.color = colorStart;
			// Sprites are collected once per call, so sprites added during the tween are not
			// tinted.
			colorTween.sprites = go.GetComponentsInChildren<tk2dBaseSprite>();
			parms.OnUpdate(colorTween.update);
			//we first update to start us off
			colorTween.update();
			preventTweenOverlap(go, Tween.to(colorTween, time, parms, ActiveState.Generic));
		}
		else
		{
			preventTweenOverlap(go, null);
			foreach(tk2dBaseSprite sprite in go.GetComponentsInChildren<tk2dBaseSprite>())
			{
				sprite.color = colorEnd;
			}
		}
	}
}

public class ColorTween{
	public Color color;
	public tk2dBaseSprite[] sprites;
	
	public void update()
	{
		foreach(tk2dBaseSprite spr in sprites)
		{
			spr.color = color;
		}
	}
}
