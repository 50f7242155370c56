/*
 * Pooled explosion effect. similiInit resets the transform and color, then starts the explosion
 * clip, choosing the bomb clip in the two Explosive Goat modes. When the clip ends,
 * finishExplosion shifts the sprite 30 units along z and fades it while rotating and enlarging it.
 * Completion of the transform tween returns the object to the pool. init wires up the completion
 * callback and the pool, and Start fetches the Puppet that runs the tweens.
 */
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class explosionGraphFrost : MonoBehaviour, IPoolable
{
	// Token: 0x040008C7 RID: 2247
	private Pooled pool;

	// Token: 0x040008C8 RID: 2248
	private tk2dSpriteAnimator anim;

	// Token: 0x040008C9 RID: 2249
	private Puppet pup;

	// Token: 0x06000DBE RID: 3518 RVA: 0x000552AD File Offset: 0x000536AD
	private void Start()
	{
		this.pup = base.GetComponent<Puppet>();
		// similiInit reads anim, which only init assigns, so init must have run before Start.
		this.similiInit();
	}

	// Token: 0x06000DBF RID: 3519 RVA: 0x000552C1 File Offset: 0x000536C1
	public void init()
	{
		this.anim = base.GetComponent<tk2dSpriteAnimator>();
		// Assignment replaces any handler already set on AnimationCompleted instead of adding to
		// it.
		this.anim.AnimationCompleted = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.finishExplosion);
		this.pool = base.GetComponent<Pooled>();
		this.similiInit();
	}

	// Token: 0x06000DC0 RID: 3520 RVA: 0x003D28F8 File Offset: 0x003D0CF8
	private void finishExplosion(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip animation)
	{
		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
		{
			// Goat modes flash orange and fade to 80% black in 0.2 seconds. After a wait of 30,
			// they fade to clear in 0.6 seconds under the same tween name.
			this.anim.Sprite.color = new Color(1f, 0.68235296f, 0f, 1f);
			this.pup.Tween(this.anim.Sprite, 0.2f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0.8f)), "finishExplosion2");
			this.pup.WaitToDo(delegate
			{
				this.pup.Tween(this.anim.Sprite, 0.6f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f)), "finishExplosion2");
			}, 30, null, 0, true);
			// Only this tween's completion pools the object, so its one-second length sets how
			// long the effect lives.
			this.pup.Tween(base.transform, 1f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, -10f)).Prop("localScale", new Vector3(1.38f, 1.38f, 1f)).OnComplete(new TweenDelegate.TweenCallback(this.completeExplosion)), "finishExplosion1");
		}
		else
		{
			this.pup.Tween(this.anim.Sprite, 1f, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f)), "finishExplosion2");
			this.pup.Tween(base.transform, 1f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, -37.2f)).Prop("localScale", new Vector3(1.38f, 1.38f, 1f)).OnComplete(new TweenDelegate.TweenCallback(this.completeExplosion)), "finishExplosion1");
		}
		// The z shift is applied at once, not tweened.
		base.transform.Translate(0f, 0f, 30f);
	}

	// Token: 0x06000DC1 RID: 3521 RVA: 0x000552B8 File Offset: 0x000536B8
	private void completeExplosion()
	{
		this.pool.pool();
	}

	// Token: 0x06000DC2 RID: 3522 RVA: 0x003D2D20 File Offset: 0x003D1120
	public void similiInit()
	{
		// The finish tweens leave the transform tilted and scaled to 1.38, so reuse has to restore
		// both.
		base.transform.rotation = default(Quaternion);
		base.transform.localScale = Vector3.one;
		this.anim.Sprite.color = new Color(0f, 0f, 0f, 1f);
		// Any exception thrown while starting the clip is swallowed here.
		try
		{
			if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
			{
				this.anim.Play("explosionBomb");
			}
			else
			{
				this.anim.Play("explosion");
			}
		}
		catch
		{
		}
	}
}
