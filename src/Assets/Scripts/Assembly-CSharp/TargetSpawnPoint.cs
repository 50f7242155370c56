using UnityEngine;

public class TargetSpawnPoint : MonoBehaviour
{
	// Token: 0x040002E3 RID: 739
	private bool isDestroyed;

	// Token: 0x060001D7 RID: 471 RVA: 0x00020210 File Offset: 0x0001E610
	private void Awake()
	{
		// Only Collector mode keeps points, inactive and registered on "ready"; other modes
		// destroy them.
		if (FPI.sessionStats.currentMode == "Collector")
		{
			GameMaster.caller.Listen("ready", new System.Action(this.awake2));
			base.gameObject.SetActive(false);
		}
		else
		{
			Object.Destroy(base.gameObject);
		}
	}

	// Token: 0x060001D8 RID: 472 RVA: 0x0002026C File Offset: 0x0001E66C
	private void awake2()
	{
		// Keeps a point destroyed before "ready" from being registered.
		if (!this.isDestroyed)
		{
			TargetChallengeMode.instance.addPosition(base.transform);
		}
	}

	// Token: 0x060001D9 RID: 473 RVA: 0x0002028C File Offset: 0x0001E68C
	private void OnDestroy()
	{
		this.isDestroyed = true;
		if (TargetChallengeMode.instance.targetSpawnPoints0.Contains(base.transform))
		{
			TargetChallengeMode.instance.targetSpawnPoints0.Remove(base.transform);
		}
	}
}
