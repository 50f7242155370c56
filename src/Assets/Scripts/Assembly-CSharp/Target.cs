/*
 * A pooled collectible that occupies one spawn position in the target challenge.
 * TargetChallengeMode places it through init2, handing over the spawn Transform it sits on. When a
 * player touches it, collect credits the player and notifies the mode, then bursts shards along
 * the player's velocity. It then gives the position back to the mode's free list, scatters coins,
 * and returns to the pool.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class Target : BasicCollectible, IPoolable
{
	// Token: 0x0400054F RID: 1359
	private Pooled pool;

	// Token: 0x04000550 RID: 1360
	private Puppet pup;

	// Token: 0x04000551 RID: 1361
	private tk2dSprite spr;

	// Token: 0x04000552 RID: 1362
	private Transform pos;

	// Token: 0x06000A01 RID: 2561 RVA: 0x0004E7A9 File Offset: 0x0004CBA9
	private void Awake()
	{
		this.spr = base.GetComponent<tk2dSprite>();
		this.pup = base.GetComponent<Puppet>();
		this.pool = base.GetComponent<Pooled>();
	}

	// Token: 0x06000A02 RID: 2562 RVA: 0x0004E7CF File Offset: 0x0004CBCF
	protected override void collect(MonoBehaviour toucher)
	{
		MainChar mainChar = toucher.GetComponent<MainChar>();
		mainChar.receiveTarget(this);
		// The mode is told before disappear returns this position, so the replacement target
		// cannot be placed on the spot just vacated.
		GameMaster.helper.targetMode.targetTouched(this);
		MainChar touchingChar = (MainChar)toucher;
		NormalParticleExplosion shatters = Pooled.instantiate("particles/targetShatters").GetComponent<NormalParticleExplosion>();
		shatters.explosionXForce = touchingChar.vX * 3f;
		// Shards take three times the player's velocity, plus 8 on y: a velocity of (2, -1) gives
		// forces (6, 5).
		shatters.explosionYForce = touchingChar.vY * 3f + 8f;
		shatters.explode(base.transform, new Vector3(0f, -10f, 1f), false);
		this.disappear();
		// Color and scale are reset before pooling, and init2 sets them again when the object is
		// reused.
		this.spr.color = new Color(0f, 0f, 0f);
		this.spr.scale = new Vector3(1f, 1f, 1f);
		base.collider.enabled = false;
		this.pool.pool();
		GameMaster.camShaker.shock(20, 4f, 4f, 8, 0.5f, 0);
	}

	private void disappear()
	{
		TargetChallengeMode.instance.addPosition(this.pos);
		this.pos = null;
		this.distribute(30, null);
	}

	internal void init2(Transform pos)
	{
		base.collider.enabled = true;
		this.pos = pos;
		this.spr.scale = new Vector3(2f, 2f, 1f);
		this.spr.color = Color.white;
		// The target appears at double scale in white, then shrinks to normal size and turns black
		// over 0.18 seconds.
		this.pup.Tween(this.spr, 0.18f, new TweenParms().Prop("scale", new Vector3(1f, 1f, 1f)).Prop("color", Color.black).Ease(EaseType.EaseOutQuad), "appear");
	}

	// Token: 0x06000A04 RID: 2564 RVA: 0x00041C45 File Offset: 0x00040045
	public void init()
	{
		this.pool = base.GetComponent<Pooled>();
	}

	// Token: 0x06000A05 RID: 2565 RVA: 0x0004E7D1 File Offset: 0x0004CBD1
	public void similiInit()
	{
	}

	private void distribute(int pointsLost, MainChar target = null)
	{
		// Each ten points makes one coin worth 2: 30 gives three coins, and any remainder below
		// ten is dropped.
		int coinCount = pointsLost / 10;
		List<int> values = new List<int>();
		while (coinCount-- > 0)
		{
			values.Add(2);
		}
		float angle = Random.value * 200f;
		float friction = 0.971f;
		float distance = 200f;
		while (values.Count > 0)
		{
			int index = (int)(Random.value * (float)values.Count);
			int value = values[index];
			values.RemoveAt(index);
			GameObject coin = Pooled.instantiate("Coin");
			Vector3 position = base.transform.position;
			// Every coin has value 2, so each one sits 3 units further along z than the target.
			position.z += (float)(5 - value);
			coin.transform.position = position;
			angle += (float)Random.Range(40, 15);
			// Distance grows by 15 per coin, so the third coin's force is drawn from 245 up to
			// 345.
			distance += 15f;
			float force = Random.Range(distance, distance + 100f);
			float forceX = Mathf.Cos(angle) * force;
			float forceY = Mathf.Sin(angle) * force;
			float coinFriction = friction + Random.Range(-0.01f, 0.01f);
			// Both forces are tripled and the friction is scaled by 0.88 before the orb is
			// launched.
			coin.GetComponent<PointsOrb>().spawn(forceX * 3f, forceY * 3f, coinFriction * 0.88f, value, null, false, false, false, false, true);
		}
	}
}
