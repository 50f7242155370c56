/*
 * Waits for the global "explodeLevel" event, then after delay spawns a pooled explosion effect at
 * this object with a -10 z offset. The object is moved far out of view at once and destroyed 2
 * later.
 */
using UnityEngine;

public class DelayedExplosion : MonoBehaviour 
{ 
	private Puppet pup;
	public int delay;
	public string explosionClip;
	
	void Start () 
	{ 
		GameMaster.caller.Listen("explodeLevel", startDelay);
		pup = GetComponent<Puppet>();
	} 

	void startDelay()
	{
		pup.WaitToDo(explode, delay);
	}

	void explode()
	{
		Pooled.instantiate(explosionClip).GetComponent<NormalParticleExplosion>().explode(transform, new Vector3(0, 0, -10), false);
		// Moving the object away hides it before the delayed Destroy runs.
		transform.position = new Vector3(100000, 100000, 100000);
		pup.WaitToDo(delegate() { GameObject.Destroy(this.gameObject); }, 2);
	}
} 
