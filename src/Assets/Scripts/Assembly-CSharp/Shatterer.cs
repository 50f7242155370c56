/*
 * Listens on the sibling MovingElement's caller for five shatter events and answers each with a
 * camera shock and two pooled particle bursts at this object's position. The event only picks a
 * direction vector, which sets the bursts' forces and does not move the object.
 */
using UnityEngine;

public class Shatterer : MonoBehaviour
{
	// Token: 0x04000769 RID: 1897
	public string shatterClip;

	// Token: 0x0400076A RID: 1898
	public string bubbleClip;

	// Token: 0x06000C0E RID: 3086 RVA: 0x003F6A50 File Offset: 0x003F4E50
	private void Start()
	{
		// The plain shatter event passes a zero vector, so its shard burst gets no directional
		// push.
		base.GetComponent<MovingElement>().caller.Listen("shatter", delegate
		{
			this.onShatter(default(Vector3));
		});
		base.GetComponent<MovingElement>().caller.Listen("shatterUp", delegate
		{
			this.onShatter(new Vector3(0f, 330f, 0f));
		});
		base.GetComponent<MovingElement>().caller.Listen("shatterDown", delegate
		{
			this.onShatter(new Vector3(0f, -70f, 0f));
		});
		base.GetComponent<MovingElement>().caller.Listen("shatterLeft", delegate
		{
			this.onShatter(new Vector3(-300f, 30f, 0f));
		});
		base.GetComponent<MovingElement>().caller.Listen("shatterRight", delegate
		{
			this.onShatter(new Vector3(300f, 30f, 0f));
		});
	}

	// Token: 0x06000C0F RID: 3087 RVA: 0x003F6AA8 File Offset: 0x003F4EA8
	private void onShatter(Vector3 direction)
	{
		GameMaster.camShaker.shock(30, 25f, 25f, 8, 0.5f, 0);
		NormalParticleExplosion component = Pooled.instantiate("particles/" + this.shatterClip).GetComponent<NormalParticleExplosion>();
		component.explosionXForce = direction.x;
		component.explosionYForce = direction.y;
		component.explode(base.transform.position);
		NormalParticleExplosion component2 = Pooled.instantiate("particles/bubbles/" + this.bubbleClip).GetComponent<NormalParticleExplosion>();
		component2.explosionXForce = direction.x;
		// Bubbles keep only the horizontal push, and their vertical force is fixed at 30 for every
		// event, so shatterDown's -70 is replaced here.
		component2.explosionYForce = 30f;
		// The bubble burst sits 177 units further along z than the shards.
		component2.explode(base.transform.position + new Vector3(0f, 0f, 177f));
	}
}
