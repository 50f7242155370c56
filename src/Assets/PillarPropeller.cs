/*
 * While enabled, each child sprite runs its own looping squash-and-stretch sequence. The sequences
 * are rebuilt on every enable and killed on disable.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;

public class PillarPropeller : MonoBehaviour {
	List<Sequence> tweens;

	void OnEnable(){
		// Old sequences are killed before rebuilding so that re-enabling does not stack loops on
		// the same transforms.
		if (tweens != null) {
			for(int i = tweens.Count; i-- > 0; ){
				tweens[i].Kill();
			}
		}
		tweens = new List<Sequence>();
		int j = 0;
		foreach( tk2dSprite sprite in GetComponentsInChildren<tk2dSprite>()){
			Transform trans = sprite.transform;
			Sequence seq = new Sequence();
			seq.loops = -1;
			seq.autoKillOnComplete = false;
			
			// The start scale is the same as the scale of the last step, so the loop has no jump.
			trans.localScale = new Vector3(1.6f, .5f, 1f);
			
			seq.Append(HOTween.To(trans, .07f ,new TweenParms().Ease(EaseType.EaseInSine).
			                      Prop("localScale", new Vector3(.7f, 1.4f, 1f))));
			seq.Append(HOTween.To(trans, .06f ,new TweenParms().Ease(EaseType.EaseOutSine).
			                      Prop("localScale", new Vector3(.9f, 1.14f, 1f))));
			seq.Append(HOTween.To(trans, .1f ,new TweenParms().Ease(EaseType.EaseInOutSine).
			                      Prop("localScale", new Vector3(1f, 1f, 1f))));
			seq.Append(HOTween.To(trans, .1f ,new TweenParms().Ease(EaseType.EaseOutSine).
			                      Prop("localScale", new Vector3(1.2f, .7f, 1f))));
			seq.Append(HOTween.To(trans, .1f ,new TweenParms().Ease(EaseType.EaseInOutSine).
			                      Prop("localScale", new Vector3(1.6f, .5f, 1f))));


			tweens.Add(seq);

			// The steps add up to 0.43, and each sprite starts a quarter further in than the one
			// before, so the second sprite begins at about 0.1075. This puts up to four sprites
			// evenly out of phase.
			seq.position = seq.duration * (j++ / 4f);

			seq.Play();
		}
	}

	void OnDisable(){
		for(int i = tweens.Count; i-- > 0; ){
			tweens[i].Kill();
		}
		tweens = new List<Sequence>();
	}

}
