/*
 * A pooled confetti piece moved on each Puppet update. Force and friction act on its velocity,
 * which is then damped and bent by how closely the flight lines up with the piece's facing, giving
 * a flutter. Spin follows horizontal speed plus random jitter. The piece is pooled below y -1000.
 * init must come before begin, which registers upd.
 */
using System;
using UnityEngine;

public class ConfettiParticle : NormalParticle, IPoolable {
	Puppet pup;
	Pooled pool;
	float antiThrustFriction;
	float vRy;float vRx;
	public override bool update ()
	{
		vX+=forceX;
		vY+=forceY;

		vX*=fX;
		vY*=fY;
		
		Vector3 vel = new Vector3(vX,vY,0);
		Vector3 p = vel.normalized;
		Vector3 f = transform.forward;
		// The facing is flipped to whichever side lies nearer the velocity, so the alignment value
		// does not depend on which way the piece faces.
		if((f-p).magnitude>(-f-p).magnitude)
			f=-f;

		Vector3  scal = new Vector3(p.x*f.x,p.y*f.y,0);
		
		float dotFL = scal.magnitude;

		float zeroing = 1-dotFL*antiThrustFriction;
		vX*=zeroing;
		vY*=zeroing;

		Vector3 t = (-f+p*4).normalized*.2f;

		vX+=t.normalized.x*dotFL;
		vY+=t.normalized.y*dotFL*.8f;

		Vector3 displt = new Vector3(vX,vY,0);
		transform.position+=displt;
		vRx*=.97f;
		vRy*=.97f;
		vRx+= vX*.25f*zeroing*zeroing+UnityEngine.Random.Range(-.8f,.8f);
		vRy+= vX*.2f*zeroing*zeroing+UnityEngine.Random.Range(-.8f,.8f);
		transform.Rotate(vRx,vRy,0);
		if(transform.position.y<-1000)
			poolMe();
		return false;
	}

	void poolMe ()
	{
		pool.pool();
	}

	void upd ()
	{
		update();
	}

	public override void begin ()
	{
		pup.SetUpdate(upd,"update");
		vRx= vRy = 0;
		base.begin ();
	}

	public void init ()
	{
		antiThrustFriction = .6f;
		pup = GetComponent<Puppet>();
		pool = GetComponent<Pooled>();
		fX = .98f;
		fY = .97f;
	}

	public void similiInit ()
	{

	}
}
