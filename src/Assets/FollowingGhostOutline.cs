/*
 * Holds a following effect that keeps its starting offset from a target transform, plus a two-step
 * scale and rotation wobble in which each tween's completion starts the other.
 */
using UnityEngine;
using Holoville.HOTween;

public class FollowingGhostOutline : FollowingEffect
{
	new void Awake(){
	}
	
	public override void init2(Transform toFol,float range){
		transform.localScale = new Vector3(1f,1f,1f);
		toFollow = toFol;
		// The offset is measured at init time; the range argument plays no part here.
		diff = transform.position - toFol.position;
	}
	
	private void wobble1 (){
		pup.Tween(transform,0.05f, new TweenParms().Prop("localScale",new Vector3(2.2f,2.2f,1f)).Prop("rotation",new Vector3(0,0,-6)).OnComplete(wobble2),"raysMiniSize");
	}
	
	private void wobble2 (){
		pup.Tween(transform,0.4f, new TweenParms().Prop("localScale",new Vector3(2.7f,2.7f,1f)).Ease(EaseType.EaseOutCubic).Prop("rotation",new Vector3(0,0,-16)).Ease(EaseType.EaseOutCubic).OnComplete(wobble1),"raysMiniSize");
	}
}
