/*
 * Moves a lava body up and down through states checked in update: it rises slowly from its reset
 * point, broadcasts "activateSwitches" once on reaching y -1024, and on "throwLava" shoots up
 * until y 650 resets it.
 */
using UnityEngine;

public class Lava : BasicSimpleEntity
{
	bool growing,exploding,called,goingBack;
	float myTarget;
	
	void Start()
	{
		init();
	}
	
	public override void init()
	{
		GameMaster.caller.Listen("throwLava",explode);
		base.init();
		reset();
	}
	
	public override void update(){
		// Exploding outranks growing, which outranks going back, so a lower flag has no effect
		// while a higher one is set.
		if(exploding){ vY = 30; }
		else if(growing){ vY = 2f; }
		else if(goingBack){ vY = -6f; }
		else{ vY = 0; }
		float myY = myTrans.position.y;
		if(myY>=650){ reset(); }
		else if(myY>=-1024 && !called){ call(); }
		else if(myY>=myTarget && growing){ 
			growing = false;
			pup.WaitToDo(goBack,120);
			
		}
		base.update();
	}
	
	void goBack(){
		goingBack = true;
		growing = false;
	}
	
	void call(){
		called = true;
		GameMaster.caller.Call("activateSwitches");
	}
	
	public void explode(){
		exploding = true;
		growing = false;
	}
	
	public void reset(){
		called = exploding = false;
		growing = true;
		myTrans.position = new Vector3(640f,-1258f,140f);
	}
}
