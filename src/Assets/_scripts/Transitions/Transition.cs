using UnityEngine;
using System;

public class Transition : Page{
	
	public Action todo;
	private Renderer loading;
	
	protected override void Awake()
	{
		base.Awake();
	}
	public override void init()
	{
		Timeline tl = GetComponent<Timeline>();
		// A timeline without "show" gets it at frame 0, so Page.init installs its hide-completion
		// instructions.
		if(!tl.hasLabel("show"))
		{
			tl.setLabel("show", 0);
		}
		// Registered before base.init so the listener exists once the timeline starts up.
		tl.caller.Listen("transit", onTransit);
		base.init();
	}
		
	private void onTransit()
	{
		PuppetMaster.WaitToDo(()=>{	//wait to make sure rpc's are done, aka people don't stop playing until they know the countdown is over - there can be a small lag between when the countdown ends and when a player knows it
			StatsCentral.save2();
			if(todo != null)
			{
				todo();
				todo = null;
			}
		}, 1, ActiveState.Generic, 0, false);
	}
	
}
