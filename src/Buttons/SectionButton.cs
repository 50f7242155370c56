/*
 * Button whose highlight selects it, switches its text to highlightFont and grows it to 1.157
 * scale over 0.3 seconds. Unhighlight restores the font cached in Start and scale 1. The instant
 * versions apply the same end state without tweening.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;

public class SectionButton : Button{

	private tk2dTextMesh text;
	private tk2dFontData font;
	public tk2dFontData highlightFont;
	
	
	
	void Start()
	{
		text = GetComponentInChildren<tk2dTextMesh>();
		// The font present at Start is the one unhighlight restores.
		font = text.font;
	}
	
	private void highlight()
	{
		select();
		text.font = highlightFont;
		text.Commit();
		//overlap events - highlight unhighlight do the same tween
		TweenParms parms = new TweenParms();
		parms.Ease(EaseType.EaseOutCirc);
		parms.Prop("localScale", new Vector3(1.157f,1.157f,1f));
		Tween.to(transform, 0.3f, parms, ActiveState.Generic);
	}
	
	private void unhighlight()
	{
		text.font = font;
		text.Commit();
		TweenParms parms = new TweenParms();
		parms.Ease(EaseType.EaseOutCirc);
		parms.Prop("localScale", new Vector3(1,1,1));
		Tween.to(transform, 0.3f, parms, ActiveState.Generic);
	}
	
	private void highlightInstant()
	{
		text.font = highlightFont;
		text.Commit();
		select();
		transform.localScale = new Vector3(1.157f,1.157f,1f);
	}
	
	private void unhighlightInstant()
	{
		text.font = font;
		text.Commit();
		transform.localScale = new Vector3(1,1,1);
	}
}
