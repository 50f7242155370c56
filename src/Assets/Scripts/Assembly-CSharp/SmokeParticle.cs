using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class SmokeParticle : NormalParticle
{
	// Token: 0x04000758 RID: 1880
	private float ang;

	// Token: 0x04000759 RID: 1881
	private float angTarget;

	// Token: 0x0400075A RID: 1882
	private tk2dSprite spr;

	// Token: 0x0400075B RID: 1883
	private Puppet pup;

	// Token: 0x0400075C RID: 1884
	private int inst;

	// Token: 0x0400075E RID: 1886
	public static Color theColor;

	// Token: 0x0400075F RID: 1887
	public int spawnLocation;

	// Token: 0x04000760 RID: 1888
	private int refreshAng = 4;

	// Token: 0x06000BE4 RID: 3044 RVA: 0x0004E48F File Offset: 0x0004C88F
	public override void initMe()
	{
		base.initMe();
		this.spr = base.GetComponent<tk2dSprite>();
		this.pup = this.par.GetComponent<Puppet>();
		this.inst = base.GetInstanceID();
		this.forceX = 0f;
		this.forceY = 0f;
		this.fX = 0.92f;
		this.fY = 0.92f;
	}

	// Token: 0x06000BE5 RID: 3045 RVA: 0x003F5B08 File Offset: 0x003F3F08
	public override void begin()
	{
		base.begin();
		this.vR = Random.Range(0.25f, 0.75f);
		Color color = SmokeParticle.theColor;
		color.a = 0.25490198f;
		this.spr.color = color;
		// Drift force points opposite the emitter's up axis.
		Vector3 vector = -base.transform.up;
		this.forceY = Random.Range(0.03f, 0.09f) * vector.y;
		this.forceX = Random.Range(0.03f, 0.09f) * vector.x;
		this.spr.scale = new Vector3(0.02f, 0.02f, 0.02f);
		float num = Random.Range(0.4f, 1f);
		// Smoke pushed mainly sideways damps only its x force; vertical smoke damps only y. Spin
		// direction follows the sign of velocity on that axis.
		if (Mathf.Round(vector.x) != 0f)
		{
			this.fX = 0.92f;
			this.fY = 1f;
			if (this.vX < 0f)
			{
				this.vR *= -1f;
			}
		}
		else
		{
			this.fY = 0.92f;
			this.fX = 1f;
			if (this.vY < 0f)
			{
				this.vR *= -1f;
			}
		}
		Vector2 v = new Vector2(this.vX, this.vY);
		// Tween names carry the instance id, so each particle's tweens are named apart. When the
		// grow ends, disappear starts the shrink.
		this.pup.Tween(this.spr, 0.38f, new TweenParms().Prop("scale", new Vector3(num, num, num)).Ease(EaseType.EaseOutSine).OnComplete(new TweenDelegate.TweenCallback(this.disappear)), "smokeScaleUp" + this.inst);
		Color to = this.spr.color * 0.85f;
		this.pup.Tween(this.spr, 0.55f, new TweenParms().Prop("color", to).Ease(EaseType.EaseInSine).Delay(0.25f), "smokeColorDown" + this.inst);
	}

	// Token: 0x06000BE6 RID: 3046 RVA: 0x003F5D04 File Offset: 0x003F4104
	public override bool update()
	{
		this.vX += this.forceX;
		this.vY += this.forceY;
		this.vX *= 0.92f;
		this.vY *= 0.92f;
		this.forceX *= this.fX;
		this.forceY *= this.fY;
		this.rg.Translate(this.vX, this.vY, 0f, null);
		this.rg.Rotate(0f, 0f, this.vR);
		this.vR *= 0.985f;
		// The particle stays alive until the shrink in disappear brings its scale below 0.01.
		return this.spr.scale.y >= 0.01f;
	}

	// Token: 0x06000BE7 RID: 3047 RVA: 0x003F5DE0 File Offset: 0x003F41E0
	private void disappear()
	{
		this.pup.Tween(this.spr, 0.68f, new TweenParms().Prop("scale", Vector3.zero).Ease(EaseType.EaseInSine), "smokeScaleDown" + this.inst);
		this.vR *= Random.Range(3, 4);
	}
}
