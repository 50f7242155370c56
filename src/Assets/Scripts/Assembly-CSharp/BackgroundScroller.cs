using Holoville.HOTween;
using UnityEngine;

public class BackgroundScroller : MonoBehaviour
{
	// Token: 0x0400020A RID: 522
	private Puppet pup;

	// Token: 0x0400020B RID: 523
	private Tweener twe;

	// Token: 0x0600007C RID: 124 RVA: 0x00011C06 File Offset: 0x00010006
	private void Awake()
	{
		this.pup = base.GetComponent<Puppet>();
	}

	// Token: 0x0600007D RID: 125 RVA: 0x00011C14 File Offset: 0x00010014
	private void OnEnable()
	{
		// Each enable snaps back to the start point, so every run of the looping tween begins from
		// the same origin.
		base.transform.localPosition = new Vector3(727.1102f, -146.386f, 243.8418f);
		// Loops(-1) repeats forever, jumping back to the start every 5 seconds.
		this.twe = HOTween.To(base.transform, 5f, new TweenParms().Prop("localPosition", new Vector3(1087.11f, -47.98462f, 243.8418f)).Ease(EaseType.Linear).Loops(-1));
	}

	// Token: 0x0600007E RID: 126 RVA: 0x00011C81 File Offset: 0x00010081
	private void OnDisable()
	{
		// Killing the tween here keeps the next OnEnable from stacking a second loop.
		this.twe.Kill();
	}
}
