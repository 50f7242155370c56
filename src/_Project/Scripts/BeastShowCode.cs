/*
 * Plays this object's animation from a random frame and, each time the clip ends, restarts it from
 * another random frame. It hides itself on "KillToiLaCodedBeast" once the cameo "Yowan" can be
 * found.
 */
using UnityEngine;

public class BeastShowCode : MonoBehaviour
{
	private tk2dSpriteAnimator anim;

	private void Start()
	{
		GameMaster.caller.Listen("KillToiLaCodedBeast", onKillToiLaCodedBeast);
		anim = GetComponent<tk2dSpriteAnimator>();
		anim.AnimationCompleted = setNewStartingFrame;
		anim.PlayFromFrame(Random.Range(0, 1200));
	}

	private void setNewStartingFrame(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		anim.PlayFromFrame(Random.Range(0, 900));
	}

	private void onKillToiLaCodedBeast()
	{
		if (CameoList.inst.getCameoFromString("Yowan") != null)
		{
			GameMaster.caller.CancelListen("KillToiLaCodedBeast", onKillToiLaCodedBeast);
			base.gameObject.SetActive(value: false);
		}
	}
}
