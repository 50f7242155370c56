/*
 * Particle that turns white when it begins, then fades to black over 0.5 s after a 0.2 s delay,
 * before running the base particle start.
 */
using UnityEngine;
using Holoville.HOTween;

///<summary> 
///No intended, semi-unique GameObject properties	
///</summary> 
public class GemParticle : NormalParticle
{
	tk2dSprite spr;
	Puppet pup;
	int inst;
	
	void Awake()
	{
		spr = GetComponent<tk2dSprite>();
		pup = transform.parent.GetComponent<Puppet>();
		// The instance ID gives each particle its own tween id on the parent's shared Puppet.
		inst = GetInstanceID();
	}
	
	public override void begin (){
		spr.color = Color.white;
		pup.Tween(spr,0.5f,new TweenParms().Prop("color",Color.black).Delay(0.2f),"gemPartFlash"+inst);
		base.begin();
	}
}
