/*
 * Runs a firework spark. It flies with damping and drops trail particles every 2 to 3 updates.
 * After 20 to 25 updates it shrinks by 0.04 per update and hides, taking 25 updates from scale 1.
 * It stays alive while registered actions in parts remain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FireworkParticle : NormalParticle {
	
	public Puppet pup;
	
	public GameObject partPart;
	
	public List<Action> parts = new List<Action>();
	
	int timeIgnited = 60, timeIgnited2, timeSpawnPart = 0;
	
	float scale;
	
	tk2dSprite spr;
	
	public override void begin()
	{

		rg = transform;
		
		
		renderer.enabled = true;
		
		// The integer Range gives 20 to 25 updates before shrinking.
		timeIgnited = (int)UnityEngine.Random.Range(20, 26);
		timeIgnited2 = 60;
			
		float randomFactor = UnityEngine.Random.Range(1.2f, 1.5f);
		vX *= randomFactor;
		vY *= randomFactor;
		
		scale = 1;
		spr.scale = new Vector3(scale, scale, 1);
	}
	
	public override bool update()
	{
		float scal;
		
		Vector3 scalVec = spr.scale;
		scal  = scalVec.x;
		
		if(timeIgnited-- < 0){
			
			scal-= 0.04f;
			if(scal > 0)
				spr.scale = new Vector3(scal, scal, 1);
			else{
				scal = 0;
				renderer.enabled = false;
			}
		}
		
		if(renderer.enabled)
		{
			if(timeSpawnPart-- < 0)
			{
				timeSpawnPart = UnityEngine.Random.Range(2, 4);
				// Each trail piece is offset by up to ±10 and gets this spark and its current
				// velocity.
				GameObject tempGAme = Pooled.instantiate(partPart, transform.position + new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 1));
				tempGAme.GetComponent<FireworkParticleParticle>().init2(this, vX, vY);
			}
				
			vX *= 0.94f;
			vY *= 0.94f;
			vY += 0.35f;
		
			base.update();
		}
		// Iterates backwards so that an action can remove itself from parts during the loop.
		int i = parts.Count;
		while(i-- > 0) parts[i]();
		
		// The spark stays alive after hiding as long as any action remains.
		return (parts.Count > 0 || renderer.enabled);
	}
	
	void Awake()
	{
		spr = GetComponent<tk2dSprite>();
		
	}
}
