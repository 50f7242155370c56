/*
 * Pooled trail particle that appears after a short wait at a random size between 0.5 and 1, spins
 * in a random direction, and shrinks over 0.3 s before returning itself to its pool. init caches
 * components once and then runs similiInit, which resets the per-use state.
 */
using UnityEngine;
using Holoville.HOTween;

public class GodProjTrail : MonoBehaviour,IPoolable
{
	Puppet pup;
	tk2dSprite spr;
	Pooled pool;
	int randRot;
	
	
	void Awake(){
	}
	
	public void init(){
		pup = GetComponent<Puppet>();
		spr = transform.GetComponent<tk2dSprite>();
		pool = GetComponent<Pooled>();
		similiInit();
	}
	
	public void similiInit(){
		renderer.enabled = true;
		randRot = 1;
		float size = Random.Range(0.5f,1f);
		transform.localScale = new Vector3(size,size,1);
		if(Random.value>0.5f){ randRot *=-1; }
		spr.color = new Color(0,0,0,0);
		pup.WaitToDo(activateMe,2,"projTrailActivated");
	}
	
	private void activateMe(){
		spr.color = new Color(0,0,0,1);
		pup.SetUpdate(trailUpd, "trailUpd");
		// The false argument makes the scale target absolute; when the shrink ends, poolMe stops
		// the spin and hands the object back to its pool.
		pup.Tween(transform,0.3f, new TweenParms().Prop("localScale",new Vector3(0.01f,0.01f,1),false).Ease(EaseType.EaseInBack,2f).OnComplete(poolMe),"projScale");
	}
		
	private void trailUpd(){
		float rot = transform.localRotation.z;
		rot += 7*randRot;
		transform.Rotate(0,0,rot);
	}
	
	
	private void poolMe()
	{
		pup.CancelWaitToDo("projTrailActivated");
		pup.CancelUpdate("trailUpd");
		renderer.enabled = false;
		pool.pool();
	}
}
