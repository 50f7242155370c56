/*
 * Plays a short ray burst that follows a target. init2 resets scale, rotation and alpha, stores
 * the offset from the target in the inherited diff and starts a brief scale and rotation tween.
 * finishingEffect then grows the burst to endScale while fading it to transparent, and
 * completedEffect hands off to finishEffect.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MiniRaysChangeColor : FollowingEffect {
	float theRange;
	[SerializeField]
	float startScale;
	[SerializeField]
	float endScale;
	
	void Awake(){
	}

	public override void init2(Transform toFol, float range){
		transform.localScale = new Vector3(startScale, startScale, 1f);
		transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		spr.color = new Color(1f, 1f, 1f, .55f);
		toFollow = toFol;
		theRange = range;
		diff = transform.position - toFol.position;
		startEffect();
	}
	
	private void startEffect(){
		pup.Tween(transform, 0.05f,
		          new TweenParms().Prop("localScale", new Vector3(startScale, startScale, 1f)).
		          Prop("rotation", new Vector3(0f, 0f, -6f)).
		          OnComplete(finishingEffect), "raysMiniSize");
	}
	
	private void finishingEffect(){
		pup.Tween(transform, .4f,
		          new TweenParms().Prop("localScale", new Vector3(endScale, endScale, 1f)).
		          Ease(EaseType.EaseOutCubic).
		          Prop("rotation", new Vector3(0f, 0f, -16f)).
		          Ease(EaseType.EaseOutCubic).
		          OnComplete(completedEffect), "raysMiniSize");
		// The fade is a separate tween on the sprite with its own key, so it runs alongside the
		// scale tween.
		pup.Tween(spr, .4f,
		          new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).
		          Ease(EaseType.EaseOutCubic), "raysMiniColor" + toFollow);
	}
	
	public void completedEffect(){
		finishEffect();
	}
}
