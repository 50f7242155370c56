/*
 * Smoke that follows a target with two child layers, top and back, which pulse between 0.9 and 1.1
 * scale without end and spin in opposite directions.
 */
using UnityEngine;
using Holoville.HOTween;

public class CurseSmoke : FollowingEffect {

	Transform top;
	Transform back;

	public override void init (){
		this.top = this.transform.FindChild("top");
		this.back = this.transform.FindChild("back");
		// The children are found before base.init, so both layers are cached before init2 touches
		// them.
		base.init();
	}

	public override void init2(Transform toFol, float range){
		base.init2(toFol, range);
		this.top.localScale = new Vector3(0.9f , 0.9f, 1);
		this.back.localScale = new Vector3(0.9f , 0.9f, 1);
		pup.Tween(this.top , 1.0f , new TweenParms().Prop("localScale" , new Vector3(1.1f , 1.1f , 1)).Loops(-1 , LoopType.Yoyo).Ease(EaseType.EaseInOutSine), "scaleTop");
		pup.Tween(this.back , 1.0f , new TweenParms().Prop("localScale" , new Vector3(1.1f , 1.1f , 1)).Loops(-1 , LoopType.Yoyo).Ease(EaseType.EaseInOutSine), "scaleTop2");
		// base.init2 has just set a null mainUpdate; this replaces it, turning top 3 degrees and
		// back 2.5 degrees the other way per call.
		pup.SetUpdate(updateRot , "mainUpdate");
	}

	void updateRot(){
		this.top.Rotate(new Vector3(0 , 0 , 3));
		this.back.Rotate(new Vector3(0 , 0 , -2.5f));
	}
}
