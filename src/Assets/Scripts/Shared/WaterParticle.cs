using UnityEngine;

public class WaterParticle : NormalParticle
{
	// Token: 0x06000E28 RID: 3624 RVA: 0x0005630B File Offset: 0x0005470B
	private void Awake()
	{
		this.fX = 0.93f;
		this.fY = 0.945f;
		// Starts with a constant -0.4 pull on y.
		this.forceY = -0.4f;
	}

	// Token: 0x06000E29 RID: 3625 RVA: 0x0005632E File Offset: 0x0005472E
	public override bool update()
	{
		// Spin loses 2% per tick before the base movement runs.
		this.vR *= 0.98f;
		return base.update();
	}
}
