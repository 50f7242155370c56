/*
 * Swaps the animator's library by 1-based color, so color 1 uses anims[0], then plays "idle" or
 * "winloop".
 */
using UnityEngine;

public class VersusToto : MonoBehaviour {

	tk2dSpriteAnimator animator;
	public tk2dSpriteAnimation[] anims;

	void Awake()
	{
		animator = GetComponent<tk2dSpriteAnimator>();
	}

	public void setColor(int color)
	{
		animator.Library = anims[color - 1];
		animator.Play("idle");
	}
	
	public void setColorTournament(int color)
	{
		animator.Library = anims[color - 1];
		animator.Play("winloop");
	}
}
