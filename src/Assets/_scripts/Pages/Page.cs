/*
 * Page is a UI panel that is switched off at game start and then shown and hidden on demand.
 * Showing a grouped page first hides the other members of its group. If the page has a Timeline,
 * init wires it so the show animation stops before "hide" and the last frame finishes the hide.
 * show and hide set shown and send onShow/onHide; deactivation happens in hideComplete.
 */
using System;
using UnityEngine;

public class Page : UI {
	
	[System.NonSerialized]
	public bool shown;
	public bool dontReallyHideComplete;
	public string group = string.Empty;
	public Vector2 UI_Position = Vector3.zero;
	private Timeline puppeteer;
	
	protected override void Awake()
	{
		base.Awake();
		// Before UI has started, the page waits for Master's "initOnBegin" broadcast; otherwise it
		// deactivates right away.
		if(!UI.started)
			Master.caller.Listen("initOnBegin", deactivateOnBegin);
		else deactivateOnBegin();
	}
	
	private void deactivateOnBegin()
	{
		try
		{
			gameObject.SetActive(false);
		}
		catch
		{
			Debug.Log("NAME " + name);
		}
		// The listener is removed so it runs only once.
		Master.caller.CancelListen("initOnBegin", deactivateOnBegin);
	}
	
	public override void init()
	{
		base.init();
		puppeteer = GetComponent<Timeline>();
		if(puppeteer)puppeteer.startup();
		//if there is a "hide" animation, we want to run function hideComplete when it's done, because 
		//we want it to actually get destroyed
		if(puppeteer)
		{
			if(puppeteer.hasLabel("show"))
			{
				// The hide animation plays to the last frame, and reaching it deactivates the
				// page.
				puppeteer.setInstruction(puppeteer.lastFrame, hideComplete);
				if(puppeteer.hasLabel("hide"))
				{
					// Playback stops just before "hide", so the show animation rests there until
					// hide is requested.
					puppeteer.setInstruction(puppeteer.frameOfLabel("hide") - 1, puppeteer.StopAuto); 
					
					
					//just in case a page is shown in the same frame it's hidden
					if(!puppeteer.hasLabel("shown"))
						puppeteer.setLabel("shown", puppeteer.frameOfLabel("hide") - 1);
				}
			}
		}
		if(group != string.Empty) UI.addItemToGroup(this, group);
	}

	protected void baseShow(bool instant = false, bool overrideGroup = false)
	{
		if(!overrideGroup)
			if(group != string.Empty) UI.hideGroup(group, instant);
		gameObject.SetActive(true);
		shown = true;
	}

	public virtual void show(bool instant = false, bool overrideGroup = false)
	{
		if(!shown){
			baseShow(instant, overrideGroup);
			// Only x and y come from UI_Position; the current depth is kept.
			transform.localPosition = new Vector3(UI_Position.x, UI_Position.y, transform.localPosition.z);
			SendMessage("onShow", instant, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void hideComplete()
	{
		shown = false;
		// With dontReallyHideComplete the page is only flagged hidden and stays active.
		if(!dontReallyHideComplete)gameObject.SetActive(false);
	}
	
	private void onAnimComplete()
	{
		// Finishing a show animation leaves the page up; only a page already marked hidden is
		// deactivated.
		if(!shown)
		{
			hideComplete();
		}
	}

	public virtual void hide(bool instant = false)
	{
		if(shown){
			shown = false;
			SendMessage("onHide", instant, SendMessageOptions.DontRequireReceiver);

			if(!instant)
			{
				// When intercepted is set, deactivation is left to the timeline instruction or to
				// onAnimComplete.
				if(!intercepted)
				{
					hideComplete();
				}
			}
			else
			{
				hideComplete();
			}
		}
	}
}
