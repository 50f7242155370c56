using UnityEngine;

// A spark of a firework's trail: it drifts off where the firework passed and shrinks away, then goes back to
// the pool. The firework steps it through its parts list and lives on while it is there.
public class FireworkParticleParticle : MonoBehaviour
{
	FireworkParticle owner;
	System.Action step;
	float vX;
	float vY;
	float life;
	Vector3 scale0;

	public void init2(FireworkParticle owner, float vX, float vY)
	{
		if(step == null)
		{
			step = update;
			scale0 = transform.localScale;
		}
		this.owner = owner;
		this.vX = vX * .25f;
		this.vY = vY * .25f;
		life = 1;
		transform.localScale = scale0;
		owner.parts.Add(step);
	}

	void update()
	{
		vX *= .9f;
		vY = vY * .9f - .1f;
		transform.position += new Vector3(vX, vY, 0);
		life -= .05f;
		transform.localScale = scale0 * life;
		if(life <= 0)
		{
			owner.parts.Remove(step);
			GetComponent<Pooled>().pool();
		}
	}
}
