using UnityEngine;

// A burst of particles (root with Pooled and Puppet, BaseParticle children): explode places it, launches the
// particles away from its centre, steps them every tick until none is left, then it goes back to the pool.
public class NormalParticleExplosion : PoolParticlesOut
{
	public float explosionXForce;
	public float explosionYForce;
	public float explosionStrengthMin = 4;
	public float explosionStrengthMax = 8;
	public float randomFactor = 5;
	public float rotationSpeed = 5;

	Puppet pup;
	bool[] flying;

	public void init()
	{
		pup = GetComponent<Puppet>();
		keepLayout();
		flying = new bool[parts.Length];
		int i = parts.Length;
		while(i-- > 0)
			parts[i].initMe();
	}

	public void explode(Vector3 pos)
	{
		putBack();
		transform.position = pos;
		launch();
	}

	// turn: also take the rotation of t
	public void explode(Transform t, Vector3 offset, bool turn = false)
	{
		putBack();
		transform.position = t.position + offset;
		if(turn)
			transform.rotation = t.rotation;
		launch();
	}

	void launch()
	{
		int i = flying.Length;
		while(i-- > 0)
			flying[i] = true;
		initParts(parts);
		pup.SetUpdate(step, "explode");
	}

	protected virtual void initParts(BaseParticle[] parts)
	{
		Vector3 center = transform.position;
		int i = parts.Length;
		while(i-- > 0)
		{
			BaseParticle p = parts[i];
			Vector3 dir = p.transform.position - center;
			dir.x += Random.Range(-randomFactor, randomFactor) + explosionXForce;
			dir.y += Random.Range(-randomFactor, randomFactor) + explosionYForce;
			dir.z = 0;
			dir = dir.normalized * Random.Range(explosionStrengthMin, explosionStrengthMax);
			p.vX = dir.x;
			p.vY = dir.y;
			p.vR = Random.Range(-rotationSpeed, rotationSpeed);
			p.transform.parent = transform.parent;
			p.begin();
		}
	}

	void step()
	{
		bool alive = false;
		int i = parts.Length;
		while(i-- > 0)
		{
			if(flying[i])
			{
				flying[i] = parts[i].update();
				alive |= flying[i];
			}
		}
		if(!alive)
		{
			pup.SetUpdate(null, "explode");
			GetComponent<Pooled>().pool();
		}
	}
}
