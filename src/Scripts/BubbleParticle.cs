/*
 * Bubble particle that wanders along a smoothed random heading at 1.5 per update, with downward
 * motion halved, and reports false once it rises to y 30.
 */
using UnityEngine;

public class BubbleParticle : NormalParticle {
	float ang;
	float angTarget;
	int refreshAng = 4;

	// Use this for initialization
	void Awake () {
		base.forceY=0.135f;
		base.fX = 0.96f;
		base.fY = 0.96f;	
	}
	
	public override bool update () {
		Vector3 vel = new Vector3();
		vel.x = Mathf.Cos(ang)*1.5f;
		vel.y = Mathf.Sin(ang)*1.5f;
		if(vel.y < 0) {
			vel.y *= 0.5f;
		}
		
		transform.position += vel;
		
		// Each update keeps a fifth of the old ang and moves four fifths of the way toward
		// angTarget.
		ang = (ang + angTarget*4)*0.2f;
		// Starting at 4, the first new heading comes on the sixth update. After that it comes
		// every 3 or 4 updates, since newAngle sets 1 or 2 (the upper bound 3 is excluded).
		if(refreshAng-- < 0) {
			newAngle ();	
		}
		base.update ();
		return transform.position.y<30;
	}	
	void newAngle () {
		refreshAng=Random.Range(1,3);
		angTarget = Random.Range(0.0f, 6.3f);	
	}
}
