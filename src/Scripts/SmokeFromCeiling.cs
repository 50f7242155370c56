/*
 * Animates one pooled smoke puff falling from the ceiling. similiInit starts parallel tweens that
 * grow the puff, darken it and speed up its fall, then defers anchoring its position to a later
 * callback. From then on, dustUpdate moves the puff down and spins it every tick. When the grow
 * tween ends, disappear shrinks it to zero and returns it to the pool.
 */
using UnityEngine;
using Holoville.HOTween;

public class SmokeFromCeiling : MonoBehaviour
{
	Puppet pup;
	Pooled pool;tk2dSprite spr;
	Color theColor;
	float vR; public float vY = 0;public float vX = 0;
	
	Vector3 startingPos;
	public void init()
	{
		pup = GetComponent<Puppet>();
		pool = GetComponent<Pooled>();
		spr = GetComponent<tk2dSprite>();
		similiInit();
	
	}
	
	
	int inst;
	float vYmod = 0;
	public void similiInit()
	{
		
		spr.scale = Vector3.zero;
		
		vY = Random.Range(0.17f,0.23f);
		
		float val = Random.Range(0.45f,0.9f);
		
		// Larger puffs fall slower; with val 0.9 and factor 0.5, the base speed is multiplied by
		// 0.55.
		vY *= 1-val*Random.Range(0.35f,0.65f);
		
		pup.Tween(spr,0.42f,new TweenParms().Prop("scale",new Vector3(val,val,val)).Ease(EaseType.EaseOutSine)
				.OnComplete(disappear),"smokeCeilingScaleUp");
	
		vR = Random.Range(0.5f,0.75f);
		theColor = SmokeParticle.theColor;
		theColor.a = 65f/255f;
		spr.color = theColor;
		Color endColor = spr.color*0.85f;
		pup.Tween(spr,0.55f,new TweenParms().Prop("color",endColor).Ease(EaseType.EaseInSine).Delay(0.5f),"smokeCeilingColorDown");
		
		// Drives vY up to five times its value. vYmod stays 0 until this tween completes, then
		// becomes 0.975, so the fall speed shrinks by 2.5% per tick afterwards.
		pup.Tween(this,0.42f,new TweenParms().Prop("vY",vY*2.5f*2).Ease(EaseType.Linear).Delay(0.18f)
			.OnComplete(()=>{vYmod = 0.975f;}),"spdYModifier");

		// The anchor is the position the puff has when this zero-delay callback runs, not the one
		// at init time.
		pup.WaitToDo(getMyPos,0);
	}
	
	void getMyPos()
	{
		startingPos = transform.position;
		
		pup.SetUpdate(dustUpdate,"dustDoingAwesomeThingsOnUpdate");
	}
	
	void dustUpdate()
	{
		startingPos.y -= vY;
		transform.position = startingPos
		;
		transform.Rotate(0,0,vR);
		vY *= vYmod;
		vR *= 0.985f;
		
	}

	void disappear(){
		pup.Tween(spr,1.22f,new TweenParms().Prop("scale",Vector3.zero).Ease(EaseType.EaseInSine)
			.OnComplete(poolMe),"smokeCeilingScaleDown");
		
		// With integer arguments, Random.Range here yields 3, so the spin triples while the puff
		// shrinks.
		vR *= Random.Range(3,4);
	}
	
	public void poolMe()
	{

		
		pool.pool();
		
	}
	
}
