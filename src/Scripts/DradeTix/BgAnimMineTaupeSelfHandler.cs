/*
 * Pooled mole that runs a chain of animations: prepareToGetOut, a 30–90 wait, getOut, several
 * winks and getIn, then returns to the pool. Each step starts from an AnimationCompleted callback
 * or a Puppet delay.
 */
using UnityEngine;

public class BgAnimMineTaupeSelfHandler : MonoBehaviour {
	private Puppet pup;
	private Pooled pool;
	private tk2dSpriteAnimator sprAnimator;
	private int winkTimes;
	
	public void init() {
		pup = GetComponent<Puppet>();
		pool = GetComponent<Pooled>();
		sprAnimator = GetComponent<tk2dSpriteAnimator>();
		similiInit();
	}
	public void similiInit() {
		sprAnimator.Play("prepareToGetOut");
		sprAnimator.AnimationCompleted = getOutWhenYouFellLikeIt;
		// 1 to 3, because the int upper bound 4 is excluded.
		winkTimes = Random.Range(1, 4);
	}
	private void getOutWhenYouFellLikeIt (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip animation) {
		pup.WaitToDo(getOutNow, Random.Range(30, 90));
	}
	private void getOutNow() {
		sprAnimator.Play("getOut");
		sprAnimator.AnimationCompleted = winkYouTimes;
	}
	private void winkYouTimes(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		// Cleared so that wink clips do not trigger this step again.
		sprAnimator.AnimationCompleted = null;
		pup.WaitToDo(winkNow, Random.Range(15, 45));
	}

	private void winkNow () {
		sprAnimator.Play("wink");
		// Winks total winkTimes+1. With 1, the first wink leaves 0 and repeats; the second reaches
		// -1 and moves on.
		if( ( winkTimes-=1) < 0) {
			pup.WaitToDo(getInNow, Random.Range(60, 120));
		}
		else {
			pup.WaitToDo(winkNow, Random.Range(30, 60));
		}
	}

	private void getInNow () {
		sprAnimator.Play("getIn");
		sprAnimator.AnimationCompleted = poolMe;
	}

	public void poolMe(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip animation) {
		pool.pool();
	}
}
