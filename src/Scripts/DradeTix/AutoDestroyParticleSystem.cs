/*
 * Plays a pooled particle system from its start and, once no particles remain, detaches it and
 * returns it to the pool.
 */
using UnityEngine;

public class AutoDestroyParticleSystem : MonoBehaviour {
	private ParticleSystem ps;
	private Pooled pool;
	private Puppet pup;

	public void init() {
		// Component lookups happen only on the first init; later inits just restart playback.
		if(ps == null) {
			pool = transform.GetComponent<Pooled>();
			pup = transform.GetComponent<Puppet>();
			ps = transform.GetComponent<ParticleSystem>();
		}
		similiInit();
	}
	public void similiInit() {
		ps.time = 0;
		ps.Play();
	}
	private void Update() {
		// The ps check skips frames before init has run.
		if (ps && !ps.IsAlive()) {
			transform.parent = null;
			pool.pool();
		}
	}
}
