/*
 * Runs the lava level's lighting intro outside Collector mode. The scene starts tinted, and on
 * "startPower" it drops to near black, shakes the camera and rumbles every player with rising
 * strength. The colours then fade up over 3 s before a flash to full white and an "explodeLevel"
 * broadcast. The fade tweens this object's foreColor and backColor fields and copies them to the
 * eight renderers in colorUpdate on each tween step. In Collector mode everything is shown white
 * at once and no intro is hooked up.
 */
using UnityEngine;
using Holoville.HOTween;

public class LavaLevelEvent : MonoBehaviour
{
	
	public Color foreColor,backColor;
	SpriteRenderer foreRenderer,backRenderer,backRenderer_face,backRenderer_seriously;
	tk2dSprite backRenderer_devil01,backRenderer_devil02,backRenderer_devil03,backRenderer_horn;
	
	void Start(){
		// GameObject.Find returns null for a missing name, so each of these objects must exist in
		// the scene or Start stops with a NullReferenceException.
		foreRenderer = GameObject.Find("lava_ground").GetComponent<SpriteRenderer>();
		backRenderer = GameObject.Find("lava_background").GetComponent<SpriteRenderer>();
		backRenderer_face = GameObject.Find("lava_background_face").GetComponent<SpriteRenderer>();
		backRenderer_seriously = GameObject.Find("lava_background_seriously").GetComponent<SpriteRenderer>();
		backRenderer_devil01 = GameObject.Find("devil_01").GetComponent<tk2dSprite>();
		backRenderer_devil02 = GameObject.Find("devil_02").GetComponent<tk2dSprite>();
		backRenderer_devil03 = GameObject.Find("devil_03").GetComponent<tk2dSprite>();
		backRenderer_horn = GameObject.Find("horn_breakApart").GetComponent<tk2dSprite>();
		
		if(FPI.sessionStats.currentMode=="Collector"){
			backRenderer.color = new Color(1,1,1,1);
			backRenderer_face.color = new Color(1,1,1,1);
			backRenderer_seriously.color = new Color(1,1,1,1);
			backRenderer_devil01.color = new Color(1,1,1,1);
			backRenderer_devil02.color = new Color(1,1,1,1);
			backRenderer_devil03.color = new Color(1,1,1,1);
			backRenderer_horn.color = new Color(1,1,1,1);
			foreRenderer.color = new Color(1,1,1,1);
		}
		else{
			backRenderer.color = new Color(151/255f,178/255f,56/255f,1);
			backRenderer_face.color = new Color(151/255f,178/255f,56/255f,1);
			backRenderer_seriously.color = new Color(151/255f,178/255f,56/255f,1);
			backRenderer_devil01.color = new Color(151/255f,178/255f,56/255f,1);
			backRenderer_devil02.color = new Color(151/255f,178/255f,56/255f,1);
			backRenderer_devil03.color = new Color(151/255f,178/255f,56/255f,1);
			backRenderer_horn.color = new Color(151/255f,178/255f,56/255f,1);
		
			foreRenderer.color = new Color(0.55f,0.55f,0.55f,1);
		
			GameMaster.caller.Listen("startPower",onChevrePrise);
		}
		MainChar.lavaLevelBegin = true;
	}
	
	void onChevrePrise(){
		AudioController.Play("env_volcanostart_000");
		AudioController.PauseCategory("Music",3f);
		GameMaster.camShaker.shake(-1,1.1f,0.9f,6,0.8f);
		
		// The chained assignments also set backColor and foreColor to this black, so the later
		// tween starts from it rather than from inspector values.
		backRenderer.color = backColor = new Color(0.03f,0.03f,0.03f,1);
		backRenderer_face.color = foreColor = new Color(0.03f,0.03f,0.03f,1);
		backRenderer_seriously.color = foreColor = new Color(0.03f,0.03f,0.03f,1);
		backRenderer_devil01.color = foreColor = new Color(0.03f,0.03f,0.03f,1);
		backRenderer_devil02.color = foreColor = new Color(0.03f,0.03f,0.03f,1);
		backRenderer_devil03.color = foreColor = new Color(0.03f,0.03f,0.03f,1);
		backRenderer_horn.color = foreColor = new Color(0.03f,0.03f,0.03f,1);
	
		foreRenderer.color = foreColor = new Color(0.03f,0.03f,0.03f,1);
		
		// The first rumble argument steps through 20, 40, 60 and 500 at waits of 0, 100, 150 and
		// 200.
		MainChar.rumbleAll(20,0,50);
		PuppetMaster.WaitToDo(()=>{ MainChar.rumbleAll(40,0,50);},100,ActiveState.Play);
		PuppetMaster.WaitToDo(()=>{ MainChar.rumbleAll(60,0,50);},150,ActiveState.Play);
		PuppetMaster.WaitToDo(()=>{ MainChar.rumbleAll(500,300,25);},200,ActiveState.Play);
		
		// Shake intensity climbs to 4 on both axes over the same 3 s as the colour fade.
		PuppetMaster.getStaticPuppet(ActiveState.Play).Tween(GameMaster.camShaker, 3f, new TweenParms().Prop("intensityX",4f).Prop("intensityY",4f),"shakeUpdateStats");
		
		// colorUpdate pushes the interpolated fields to the sprites on each update, and
		// finishChevrePrise fires when the tween ends, 3.3 s in counting the delay.
		PuppetMaster.getStaticPuppet(ActiveState.Play).Tween(this, 3f, 
			new TweenParms().Prop("foreColor", new Color(0.75f,0.75f,0.75f,1)).Prop("backColor", new Color(0.49756098f,0.58536583f,0.18048781f,1)).Ease(EaseType.EaseInOutQuad).Delay(0.3f).OnUpdate(colorUpdate).OnComplete(finishChevrePrise),"appearBackground2");
	}
	
	public void colorUpdate()
	{
		backRenderer.color = backColor;
		backRenderer_face.color = backColor;
		backRenderer_seriously.color = backColor;
		backRenderer_devil01.color = backColor;
		backRenderer_devil02.color = backColor;
		backRenderer_devil03.color = backColor;
		backRenderer_horn.color = backColor;
		foreRenderer.color = foreColor;
	}
	
	void finishChevrePrise(){
		FPI.instance.flash();
		PuppetMaster.WaitToDo(()=>{ AudioController.PlayMusic("gameplay"); },20,ActiveState.Generic);
		PuppetMaster.WaitToDo(()=>{ GameMaster.camShaker.stopShake();},10,ActiveState.Generic);
		PuppetMaster.WaitToDo(()=>{ MainChar.lavaLevelBegin = false;},50,ActiveState.Generic);
		GameMaster.camShaker.stopShake();
		GameMaster.camShaker.shock(50,40f,38f,7,0.5f);
		// Full white replaces the faded colours, which stop short of white.
		backRenderer.color = new Color(1,1,1,1);
		backRenderer_face.color = new Color(1,1,1,1);
		backRenderer_seriously.color = new Color(1,1,1,1);
		backRenderer_devil01.color = new Color(1,1,1,1);
		backRenderer_devil02.color = new Color(1,1,1,1);
		backRenderer_devil03.color = new Color(1,1,1,1);
		backRenderer_horn.color = new Color(1,1,1,1);
		foreRenderer.color = new Color(1,1,1,1);
		
		// LavaCollidersContainer listens for this broadcast and removes its colliders.
		GameMaster.caller.Call("explodeLevel");
	}
}
