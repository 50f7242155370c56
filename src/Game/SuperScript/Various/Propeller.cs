/*
 * Runs one pooled burst from the object's facing direction. init2 classifies transform.up into dir
 * and target and resets coolDown before starting the burst. beginPropel plays the burst sound and
 * registers spawnFire as a per-update step on pup. unPropel clears that step and returns the
 * object to its pool after a wait of 60.
 */
using UnityEngine;

public class Propeller : BasicSimpleEntity, IPoolable
{

	public float target;	// position where the propeller will execute his animation
	public int dir;			// 1 for up, 2 for left, 4 for right, 3 otherwise
	Collider col;
	tk2dSprite spr;

	Pooled pool;

	int coolDown = 0;


	public override void init ()
	{
		pool = GetComponent<Pooled>();
		colIdentity = "geyser";
		col = collider;
		base.init();
	}

	public void init2(){
		// on détermine la direction de la propulsion.
		if (transform.up == Vector3.up) {
			target = -185;
			dir = 1;
		} else if (transform.up == Vector3.left) {
			dir = 2;
			target = 70;
		} else if (transform.up == Vector3.right) {
			dir = 4;
			target = 1200;
		} else {
			dir = 3;
			target = -650;
		}
		coolDown = 0;

		beginPropel ();
	}

	void hideCloud(){
		col.enabled = true;
	}

	void beginPropel()
	{
		AudioController.Play ("env_geyserburst_000");
		pup.SetUpdate (spawnFire, "spawnFire");
		pup.WaitToDo (unPropel , 60);
	}

	void spawnFire(){
		// The post-decrement makes the first call spawn, since coolDown starts at 0. After that a
		// spawn happens every third call: 2 drops to 1, 1 drops to 0, then 0 passes and resets to
		// 2.
		if (coolDown-- <= 0) {
			coolDown = 2;
			GameObject fireSpray = Pooled.instantiate ("particles/fireParticle", transform.position + new Vector3(0, 0, 6));
			fireSpray.GetComponent<FlameBurstParticle> ().init2 (transform.up);
		}
	}

	void propels(TweenEvent p_callbackData)
	{
		pup.WaitToDo (unPropel , 60);
	}

	void unPropel()
	{	
		pup.SetUpdate (null, "spawnFire");
		pool.pool ();
	}

	void finishPropel(TweenEvent p_callbackData)
	{
		pool.pool ();
	}

	public void similiInit(){
	}
}
