/*
 * A frost area built on Area that hides a blinking background until its last call, pulses its
 * sprite on bump and fades out on disappear. init2 hands the background blinker the target's
 * puppet and listens for propagate. disappear stops the blinker and cancels that listener, and
 * base.disappear runs only at the end of the fade.
 */
using UnityEngine;
using Holoville.HOTween;

public class FrostArea : Area {
	public Color baseColor;
	public float alpha;
	tk2dSprite bg;

	public override void init(){
		base.init();
		this.bg = this.transform.FindChild("bg").GetComponent<tk2dSprite>();
		this.bg.renderer.enabled = false;
	}


	public override void init2(Transform toFol, float range){
		base.init2(toFol, range);
		this.bg.renderer.enabled = false;
		this.bg.GetComponent<BlinkingFlashInvisible>().externalPuppet = toFol.GetComponent<Puppet>();
		GameMaster.caller.Listen("propagate" , this.onPropagate);
	}

	public override void bump(){
		base.bump();
		this.spr.color = new Color(0 , 0 , 0 , 0.2f);
		this.spr.scale = new Vector3(0.95f , 0.95f , 1);
		this.pup.Tween(this.spr , 0.15f , new TweenParms().Prop("color", new Color(0f , 0f , 0f , 1f)).Prop("scale", new Vector3(1f , 1f , 1f)).Ease(EaseType.EaseOutQuad) ,  "bump");
	}

	public override void disappear(){
		this.spr.color = new Color(1 , 1 , 1 , 1);
		this.alpha = 1f;
		this.baseColor = Color.white;
		this.spr.scale = new Vector3(1f , 1f , 1);
		// These tweens drive the fields rather than the sprite; updateCircle merges baseColor and
		// alpha into spr.color on each step, so the colour heads from white to black while alpha
		// drops to 0.
		this.pup.Tween(this , 0.24f , new TweenParms().Prop("baseColor", new Color(0f , 0f , 0f)).Ease(EaseType.EaseInExpo).Delay(0.25f).OnUpdate(this.updateCircle) ,  "bump");
		// Completion calls base.disappear, so the base logic runs after the 0.25 second delay plus
		// the 0.3 second fade, 0.55 seconds in all.
		this.pup.Tween(this , 0.3f , new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseOutQuad).Delay(0.25f).OnUpdate(this.updateCircle).OnComplete(base.disappear) ,  "disappear");
		if (this.bg != null){
			this.bg.renderer.enabled = false;
			this.bg.GetComponent<BlinkingFlashInvisible>().stop();
		}
		GameMaster.caller.CancelListen("propagate" , this.onPropagate);
	}

	public override void beginLastCall(){
		this.bg.renderer.enabled = true;
		this.bg.GetComponent<BlinkingFlashInvisible>().Blink(95 , 3 , 0);
		// Sets a very large threat value, then calls reconfigurePath so listeners can react to it.
		this.myThreat = 10000;
		GameMaster.caller.Call("reconfigurePath");
	}

	private void updateCircle(){
		Color orig = this.baseColor;
		orig.a = this.alpha;
		this.spr.color = orig;
	}
}
