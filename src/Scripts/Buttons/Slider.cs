/*
 * Slider holds percent, from 0 to 1, and shows it by moving its "gauge" child between minX and
 * maxX. While highlighted, Horizontal input steps it by 0.1, and the change is reported by
 * calling, by reflection, the FPI method named changeFunction with the slider.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;
using System.Reflection;

public class Slider : UI {

	private tk2dSlicedSprite meter;
	private float fullMeterWidth;
	
	public string changeFunction;
	private MethodInfo SF;
	private FPI fpi;
	public bool selected;
	
	private Transform metr;
	private float minX;
	private float maxX;
	public float percent = 1;
	
	public void changeValue(float val, bool silent = true)
	{
		// Clamped so steps cannot pass the ends; for example, 0.95 + 0.1 becomes 1.
		percent = Mathf.Clamp(val,0,1);
		changeMeterFullness(percent);
		if(!silent)SF.Invoke(fpi, new object[]{this});
		silent = false;
	}
	
	private void Horizontal(int val)
	{
		if(selected)
		{
			changeValue(percent + val * 0.1f, false);
		}
	}
	
	private void onHighlight(bool instant)
	{
		selected = true;
	}
	private void onUnhighlight(bool instant)
	{
		selected = false;
	}
	
	private void changeMeterFullness(float val)
	{
		Vector3 pos = metr.localPosition;
		// Linear mapping; for example, in English a value of 0.5 gives -38 + 0.5 × 188 = 56.
		pos.x = minX + val * (maxX - minX);
		metr.localPosition = pos;
	}
	
	
	
	public override void init()
	{
		base.init();
		// A language change picks the matching x range again and moves the gauge to fit it.
		Master.caller.Listen("changeLanguage", setMinMax);
		metr = transform.FindChild("gauge");
		fpi = FPI.instance;
		SF = fpi.GetType().GetMethod(changeFunction);
		setMinMax();
	}
	
	private void setMinMax()
	{
		// English uses one track range and every other language shares a second one.
		if(Translator.language == Language.english)
		{
			minX = -38;
			maxX = 150;
		}
		else
		{
			minX = -57;
			maxX = 125;
		}
		changeMeterFullness(percent);
	}
}
