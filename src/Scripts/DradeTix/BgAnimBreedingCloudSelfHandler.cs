/*
 * Pooled cloud that may flip horizontally, then after a short wait tweens 1600 units to the right
 * in local space over spd and returns itself to the pool.
 */
using UnityEngine;
using Holoville.HOTween;

public class BgAnimBreedingCloudSelfHandler : MonoBehaviour {
	private Puppet pup;
	private Pooled pool;
	private tk2dSprite spr;
	private int inst;
	public int spd;

	public void init() {
		pup = GetComponent<Puppet>();
		pool = GetComponent<Pooled>();
		spr = GetComponent<tk2dSprite>();
		inst = GetInstanceID();
		// -1 marks that no duration has been assigned.
		spd = -1;
		similiInit();
	}
	
	public void similiInit() {
		if(Random.value < 0.5f) {
			spr.scale = new Vector3(spr.scale.x * -1, spr.scale.y, spr.scale.z);
		}
		pup.WaitToDo(startTraveling, 1);
	}

	private void startTraveling() {
		// A cloud not given a duration picks one in [100, 200).
		if(spd == -1) {
			spd = Random.Range(100, 200);
		}
		pup.Tween(transform, spd, new TweenParms().Prop("localPosition", new Vector3(transform.localPosition.x + 1600, transform.localPosition.y, transform.localPosition.z)).Ease(EaseType.Linear).OnComplete(poolMe), "travelingCloud" + inst);
	}

	public void poolMe() {
		pool.pool();
	}

}
