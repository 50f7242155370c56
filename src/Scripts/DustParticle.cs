/*
 * Dust particle whose velocity decays by 0.925 per update. From the 35th update it shrinks by 0.85
 * per update until scale 0.05; from scale 1 that takes 19 more updates.
 */
using UnityEngine;

public class DustParticle : NormalParticle {
	int startShrink;
	float shrink;
	// Use this for initialization
	void Awake () {
		startShrink = 35;
		shrink = transform.localScale.x;		
		base.forceY = 0.0f;
	}
	
	public override bool update () {
		if(( startShrink-=1) <=0) {
			shrink*= 0.85f;
			transform.localScale = new Vector3(shrink, shrink, 1);
		}
		vX *= 0.925f;
		vY *= 0.925f;
		base.update();
		return transform.localScale.x>0.05f;
	}
}
