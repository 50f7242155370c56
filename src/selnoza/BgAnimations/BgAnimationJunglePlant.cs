/*
 * Plays an idle plant animation that closes when anything enters its trigger, waits 30 to 89 after
 * closing, reopens and then resets through Start.
 */
using UnityEngine;

public class BgAnimationJunglePlant : MonoBehaviour 
{

	private Puppet pup;
	private tk2dSpriteAnimator sprAnimator;

	Collider triggerrer;

	bool closed;

	void Awake()
	{
		pup = GetComponent<Puppet>();
		sprAnimator = GetComponent<tk2dSpriteAnimator>();
	}

	void Start()
	{
		closed = false;
		sprAnimator.Play("idle");
	}

	void OnTriggerEnter() 
	{
		// closed stays true until the open clip finishes and Start clears it, so triggers during
		// the cycle are ignored.
		if(!closed)
		{
			closeNow ();
		}
	}

	void closeNow()
	{
		closed = true;
		sprAnimator.Play("close");
		sprAnimator.AnimationCompleted = openWhenYouFellLikeIt;
	}

	void openWhenYouFellLikeIt(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip animation)
	{
		pup.WaitToDo(openNow, Random.Range(30, 90));
	}

	void openNow()
	{
		sprAnimator.Play("open");
		sprAnimator.AnimationCompleted = backToBegining;
	}
	
	public void backToBegining(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip animation)
	{
		Start();
	}
}
