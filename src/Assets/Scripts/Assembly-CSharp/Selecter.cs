using UnityEngine;

public class Selecter : MonoBehaviour
{
	// Token: 0x04000221 RID: 545
	private tk2dSprite spr;

	// Token: 0x06000084 RID: 132 RVA: 0x00011D09 File Offset: 0x00010109
	private void Awake()
	{
		this.spr = base.GetComponent<tk2dSprite>();
	}

	// Token: 0x06000085 RID: 133 RVA: 0x00011D18 File Offset: 0x00010118
	internal void select(int p)
	{
		// Only 0 selects the English sprite; every other value, negatives included, shows French.
		if (p == 0)
		{
			this.spr.SetSprite("language_ON_english");
		}
		else
		{
			this.spr.SetSprite("language_ON_french");
		}
	}
}
