/*
 * Drives a goat gate, a sprite that pops open (collider on, path node marked as stopping the goat)
 * and collapses again in response to goat carrier changes, bomb explosions and the power start
 * broadcast through GameMaster.caller. Opening runs gatePop, whose scale tween chains into an
 * endless wobble and whose colour flash chains into colorUnBurst. Closing goes through reset,
 * switchState(-1) and gateUnpop, which kill the named tweens first so the new animation takes
 * over. In Collector mode the gate starts closed, needs no goat, and every pop closes itself after
 * a wait of 180.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class GoatGate : MonoBehaviour
{
				 
	tk2dSprite spr;
	Puppet pup;
	OneWayAreaSwitch swtch;
	public AIPathNode myNode;
	/// <summary>
	/// Read before the scale is zeroed; every tween keeps this y and animates only x, between 0
	/// (hidden) and about 1.
	/// </summary>
	float gateHeight;
	
	int flickerState;
	[SerializeField]bool startingCut;
	
	void Awake()
	{
		swtch = transform.parent.GetComponent<OneWayAreaSwitch>();
		spr = GetComponent<tk2dSprite>();
		gateHeight = spr.scale.y;
		pup = GetComponent<Puppet>();
		collider.enabled = false;
		flickerState = 1;
		spr.color = new Color(0,0,0,0);
		spr.scale = new Vector3(0,gateHeight,1);
		if(FPI.sessionStats.currentMode=="Collector"){
			switchState(0);
			startingCut = false;
			swtch.needsGoat = false;
			gameObject.layer = 15;
		}
		if(startingCut){
		pup.WaitToDo(pupTheStartingCut,30);
		}
		
		GameMaster.caller.Listen("GoatCarrierChanged0",reset);
		if(FPI.sessionStats.currentMode=="Explosive Goat" || FPI.sessionStats.currentMode=="Team Explosive Goat"){
		    GameMaster.caller.Listen("BombExploded",reset);
		}
		GameMaster.caller.Listen("startPower",stopFlickering);
	}
	
	private void pupTheStartingCut(){
		collider.enabled = true;
		gatePop();
		myNode.stopsTheGoat = true;
		startFlickering();
	}
	
	private void startFlickering(){
		spr.SetSprite("level_teleport_gate_active_"+flickerState);
		// Cycles frames 1 to 4: after frame 4 is shown the counter becomes 5 and wraps back to 1.
		if(++flickerState>4){ flickerState = 1; }
		// Reschedules itself with no delay under one id, so the loop runs until
		// stopFlickeringForReal cancels that id.
		pup.WaitToDo(startFlickering,0,"flickeringLikeAKing");
	}
	
	private void stopFlickering(){
		pup.WaitToDo(stopFlickeringForReal,15);
	}
	
	private void stopFlickeringForReal(){
		pup.CancelWaitToDo("flickeringLikeAKing");
		GameMaster.caller.CancelListen("startPower",stopFlickering);
	}
	
	private void reset(){
		if(pup.GetTween("gateDoingCoolStuff")!=null){ (pup.GetTween("gateDoingCoolStuff") as ABSTweenComponent).Kill(); }
		
		pup.Tween(spr,0.15f,new TweenParms().Prop("color", new Color(0,0,0,0)).Prop("scale", new Vector3(0,gateHeight,1)).Ease(EaseType.EaseInBack,4.6f),"gateDoingCoolStuff");
		
		swtch.resetGoatGate();
		// When the node was stopping the goat, switchState(-1) also runs gateUnpop, which kills
		// the hide tween just started and replaces it with a delayed one.
		switchState(-1);
	}
	
	private void gatePop()
	{
		if(pup.GetTween("gateDoingCoolStuff")!=null){ (pup.GetTween("gateDoingCoolStuff") as ABSTweenComponent).Kill(); }
		if(pup.GetTween("colorBurst")!=null){ (pup.GetTween("colorBurst") as ABSTweenComponent).Kill(); }
		AudioController.Play("env_activategate_001");
		// EaseOutBack with a large overshoot makes the gate snap past full width before settling;
		// its completion starts the wobble loop, which ends only when this tween id is killed.
		pup.Tween(spr,0.1f,new TweenParms().Prop("scale", new Vector3(1,gateHeight,1)).Ease(EaseType.EaseOutBack,12.6f).OnComplete(startWobbleGate1),"gateDoingCoolStuff");
		pup.Tween(spr,0.03f,new TweenParms().Prop("color",new Color(0.8f,0.8f,0.8f,0.9f)).OnComplete(colorUnBurst),"colorBurst");
	}
	
	private void colorUnBurst(){
		pup.Tween(spr,0.03f,new TweenParms().Prop("color",new Color(0,0,0,1)),"colorBurst");
		if(FPI.sessionStats.currentMode=="Collector"){
			startFlickering();
			// In Collector mode every pop is followed by flickering and an automatic close after a
			// wait of 180.
			pup.WaitToDo(gateUnpop,180);
		}
	}
	
	private void gateUnpop()
	{
		if(pup.GetTween("gateDoingCoolStuff")!=null){ (pup.GetTween("gateDoingCoolStuff") as ABSTweenComponent).Kill(); }
		if(pup.GetTween("colorBurst")!=null){ (pup.GetTween("colorBurst") as ABSTweenComponent).Kill(); }
		
		if(FPI.sessionStats.currentMode=="Collector"){
			// reset calls switchState(-1) again; the recursion stops there because that branch
			// returns once stopsTheGoat is false.
			reset();
		}
		
		pup.Tween(spr,0.15f,new TweenParms().Prop("color", new Color(0,0,0,0)).Prop("scale", new Vector3(0,gateHeight,1)).Ease(EaseType.EaseInBack,4.6f).Delay(0.15f),"gateDoingCoolStuff");
	}
	
	private void startWobbleGate1(){
		pup.Tween(spr,0.05f,new TweenParms().Prop("scale", new Vector3(1.2f,gateHeight,1)).OnComplete(startWobbleGate2),"gateDoingCoolStuff");
	}
	
	private void startWobbleGate2(){
		pup.Tween(spr,0.05f,new TweenParms().Prop("scale", new Vector3(1,gateHeight,1)).OnComplete(startWobbleGate1),"gateDoingCoolStuff");
	}
	
	public void forceSwitchOn(){
		if(myNode.stopsTheGoat){ return; }
		swtch.turnOn();
	}
	
	public void switchState(int state){
		if(state == 1){
			// Outside Collector mode the gate opens only while someone carries the goat, and it
			// uses that carrier's colour in the sprite name.
			if(MainChar.theOneWithTheGoat == null && FPI.sessionStats.currentMode!="Collector"){ return; }
			if(myNode.stopsTheGoat){ return; }
			collider.enabled = true;
			if(FPI.sessionStats.currentMode!="Collector"){
				spr.SetSprite("level_teleport_gate_active_"+MainChar.theOneWithTheGoat.myInfo.color);
			}
			gatePop();
			myNode.stopsTheGoat = true;
		}
		else if(state == 0){
			collider.enabled = false;
			myNode.stopsTheGoat = false;
		}
		else if(state == -1){
			// Only an open gate is closed, so repeated resets do not replay the close animation.
			if(!myNode.stopsTheGoat){ return; }
			collider.enabled = false;
			myNode.stopsTheGoat = false;
			gateUnpop();
		}
	}
	
}
