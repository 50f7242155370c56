using UnityEngine;

// The root of a pooled burst of particles: its particles leave it while they fly and are put back where
// they were (position, rotation, scale) before it goes back to the pool.
public class PoolParticlesOut : MonoBehaviour
{
	public BaseParticle[] parts;
	Vector3[] positions;
	Quaternion[] rotations;
	Vector3[] scales;

	protected void keepLayout()
	{
		parts = GetComponentsInChildren<BaseParticle>();
		int i = parts.Length;
		positions = new Vector3[i];
		rotations = new Quaternion[i];
		scales = new Vector3[i];
		while(i-- > 0)
		{
			Transform t = parts[i].transform;
			positions[i] = t.localPosition;
			rotations[i] = t.localRotation;
			scales[i] = t.localScale;
		}
	}

	protected void putBack()
	{
		int i = parts.Length;
		while(i-- > 0)
		{
			if(parts[i])
			{
				Transform t = parts[i].transform;
				t.parent = transform;
				t.localPosition = positions[i];
				t.localRotation = rotations[i];
				t.localScale = scales[i];
			}
		}
	}

	void PoolMe()
	{
		putBack();
	}
}
