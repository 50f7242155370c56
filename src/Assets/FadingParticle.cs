/*
 * Shrinks a particle by a per-particle random step on each update and slows it slightly. It
 * returns true until the scale reaches zero.
 */
using System;
using UnityEngine;

public class FadingParticle : NormalParticle
{
	float scaleDecrease = 0;
	
	
	public override bool update()
	{
			
		float scal = rg.localScale.x;
		
		
		// For example, a scale of 1 with a step of 0.05 lasts 20 updates.
		scal -= scaleDecrease;
		if(scal < 0) scal = 0;
		
		rg.localScale = new Vector3(scal,scal,1);
		
		vX *= 0.98f;
		vY *= 0.98f;
		vY += 0.25f;
		
		base.update();
		
		// False ends the particle once it has shrunk to nothing.
		return (scal > 0);
	}
	
	public override void begin ()
	{
		scaleDecrease = UnityEngine.Random.Range(0.09f, 0.03f);
		base.begin ();
	}
}
