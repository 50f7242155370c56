/*
 * The go sprite is dimmed to half alpha when enabled during a countdown. It is restored to full
 * alpha when there is no countdown or when "endCountdown" fires.
 */
using UnityEngine;

public class CountDowner : MonoBehaviour
{
	tk2dTextMesh txt;
	GameObject countdownClip;
	tk2dSprite goClip;

	void Awake ()
	{
		goClip = transform.FindChild("bt_cancel").GetComponent<tk2dSprite>();
		Master.caller.Listen("endCountdown",showGo);
	}

	void OnEnable ()
	{
		if(FPI.countdown>0) 
		{
			showCountdown();
		}
		else
		{
			showGo();
		}
	}
	void showCountdown()
	{
		goClip.color = new Color(1,1,1,.5f);
	}
	void showGo ()
	{
		goClip.color = new Color(1,1,1,1f);
	}
}
