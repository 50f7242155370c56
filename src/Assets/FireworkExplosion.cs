/*
 * Launches each particle outward from the explosion centre.
 */
using UnityEngine;
using System;

public class FireworkExplosion : NormalParticleExplosion {

	protected override void initParts(BaseParticle[] parts)
	{
		int c = parts.Length;
		
		Vector3 parentPos = transform.position;
		
		while(c-- > 0)
		{
			BaseParticle p = parts[c];
			
			Vector3 tempPos = p.transform.position - parentPos;
			// Each direction is jittered by ±randomFactor, biased by the force vector, normalized
			// and scaled by a random strength. Spin comes from the particle's local offset.
			tempPos.x += UnityEngine.Random.Range(-randomFactor, randomFactor);
			tempPos.y += UnityEngine.Random.Range(-randomFactor, randomFactor);
			
			tempPos += new Vector3(explosionXForce, explosionYForce);
			
			tempPos.Normalize();
			
			Vector3 tempPos2 = p.transform.localPosition;
			tempPos2.x *= explosionYForce;
			tempPos2.y *= explosionXForce;
			
			tempPos2.Normalize();
			
			p.vR = ((tempPos2.x + tempPos2.y)*-rotationSpeed + UnityEngine.Random.Range(-3,3))*0.5f;
			
			
			tempPos *= UnityEngine.Random.Range(explosionStrengthMin, explosionStrengthMax);
			
			
			
			// Moves the particle to the explosion's parent so that moving the explosion does not
			// drag it.
			p.transform.parent = transform.parent;
			
			p.vX = tempPos.x;
			p.vY = tempPos.y;
			
			
			p.begin();
		}
		
		
	}
	
	void onCancel()
	{
		// Takes the surviving particles back under the explosion before pooling, so they are
		// reused with it.
		int c = parts.Length;
		
		
		while(c-- > 0){
			
			if(parts[c])
				parts[c].transform.parent = transform;
		}
		GetComponent<Pooled>().pool();
	}
}
