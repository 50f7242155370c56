/*
 * Runs a looping sequence for a volcano devil sprite: idle, wait 300 to 899, play "getOut", wait
 * 90 to 179, play "smile", wait 60 to 119, play "getIn", then restart through Start. Each step
 * assigns AnimationCompleted, replacing the previous handler, so only the next stage fires when a
 * clip ends.
 */
using UnityEngine;

public class BgAnimVolcanoDevilSelfHandler : MonoBehaviour 
{
	private Puppet pup;
	private tk2dSpriteAnimator sprAnimator;
	
	void Awake()
	{
		pup = GetComponent<Puppet>();
		sprAnimator = GetComponent<tk2dSpriteAnimator>();
	}
	
	void Start ()
	{
		sprAnimator.Play("idle");
		getOutWhenYouFellLikeIt();
	}

	void getOutWhenYouFellLikeIt()
	{
		pup.WaitToDo(getOutNow, Random.Range(300, 900));
	}

	void getOutNow()
	{
		sprAnimator.Play("getOut");
		sprAnimator.AnimationCompleted = smileWhenYouFellLikeIt;
	}

	void smileWhenYouFellLikeIt(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		pup.WaitToDo(smileNow, Random.Range(90, 180));
	}

	void smileNow()
	{
		sprAnimator.Play("smile");
		sprAnimator.AnimationCompleted = getInWhenYouFellLikeIt;
	}

	void getInWhenYouFellLikeIt(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip animation)
	{
		pup.WaitToDo(getInNow, Random.Range(60, 120));
	}

	void getInNow()
	{
		sprAnimator.Play("getIn");
		sprAnimator.AnimationCompleted = backToBegining;
	}

	public void backToBegining(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip animation)
	{
		Start();
	}
}
