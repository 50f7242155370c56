using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class ThievingAura : BasicSimpleEntity, IPoolable
{
	// Token: 0x040005E7 RID: 1511
	private tk2dSprite spr;

	// Token: 0x040005E8 RID: 1512
	private Pooled pool;

	// Token: 0x040005E9 RID: 1513
	public MainChar myMaster;

	// Token: 0x040005EA RID: 1514
	private Collider col;

	public override void init()
	{
		this.spr = base.GetComponent<tk2dSprite>();
		this.pool = base.GetComponent<Pooled>();
		this.col = base.collider;
		base.init();
	}

	// Token: 0x040005EB RID: 1515
	private List<MainChar> charsTouched = new List<MainChar>();

	public void similiInit()
	{
	}

	protected virtual void attackCollision(CollisionInfo inf)
	{
		if (!inf.answering)
		{
			// Only non-answer collisions reply, and the reply is marked answering, so the exchange
			// stops after one round.
			inf.toucher.SendMessage("weakCollision", new CollisionInfo(this, "Thieving", true), SendMessageOptions.DontRequireReceiver);
		}
	}

	public void init2(MainChar master)
	{
		// Starts at zero scale and grows in through reTween0.
		base.transform.localScale = new Vector3(0f, 0f, 1f);
		this.myMaster = master;
		this.reTween0();
		this.spr.color = new Color(0f, 0f, 0f, 0.2f);
	}

	public override void update()
	{
		// The collider flips every update, so it is on only every other tick.
		this.col.enabled = !this.col.enabled;
		base.update();
	}

	private void reTween0()
	{
		// reTween0 and reTween start each other on completion, keeping one endless loop under the
		// "shrink" name.
		this.pup.Tween(base.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseOutBack).OnComplete(new TweenDelegate.TweenCallback(this.reTween)), "shrink");
	}

	private void reTween()
	{
		this.pup.Tween(base.transform, 0.175f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).OnComplete(new TweenDelegate.TweenCallback(this.reTween0)), "shrink");
	}

	// Token: 0x06000B26 RID: 2854 RVA: 0x00045BEE File Offset: 0x00043FEE
	public bool canTouch(MainChar charToTouch)
	{
		return true;
	}

	// Token: 0x06000B27 RID: 2855 RVA: 0x00045BB2 File Offset: 0x00043FB2
	public void almostEndFollow()
	{
	}

	// Token: 0x06000B28 RID: 2856 RVA: 0x00045BB5 File Offset: 0x00043FB5
	public void endFollow()
	{
	}
}
