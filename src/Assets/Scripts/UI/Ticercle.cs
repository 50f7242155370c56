/*
 * Plays a one-shot ring: it starts black at initScale, then grows to endingScale while fading out
 * over 0.25 before returning to the pool. init caches the components and must run before
 * similiInit, which replays the effect with them.
 */
using UnityEngine;
using Holoville.HOTween;

public class Ticercle : MonoBehaviour {

	Pooled pool;
	Puppet pup;
	tk2dSprite spr;
	
	public float initScale = 0.4f;
	public float endingScale = 1f;

	public void init () {
		spr = GetComponent<tk2dSprite>();
		pup = GetComponent<Puppet>();
		pool = GetComponent<Pooled>();
		similiInit();
	}

	public void similiInit () {
		spr.color = new Color(0,0,0,1);
		spr.scale = new Vector3(initScale,initScale,1);
		// Both tweens last 0.25, and each one returns the object to the pool on completion.
		pup.Tween(spr, 0.25f,
		          new TweenParms().Prop("scale",new Vector3(endingScale,endingScale,1)).Ease(EaseType.EaseOutQuad).OnComplete(()=>{pool.pool();}),
		          "tween");
		
		pup.Tween(spr, 0.25f,
		          new TweenParms().Prop("color",new Color(0,0,0,0)).Ease(EaseType.EaseInQuad).OnComplete(()=>{pool.pool();}),
		          "tween2");
	}
}
