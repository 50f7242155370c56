/*
 * Adds forces each step and then damps the velocity held by BasicSimpleEntity by multiplication.
 * With a Rigidbody it sets the body's velocity; otherwise it moves the transform directly.
 */
using UnityEngine;
using System;

public class BasicEntity : BasicSimpleEntity 
{
	public static float basicGravity = -.5f;
	
	[NonSerialized]
	public float forceX;
	[NonSerialized]
	public float forceY = -.5f;

	protected float aX = .98f;
	protected float aY = .98f;

	protected float fX = .892f;
	protected float fY = .998f;

	protected bool hasRigidBody;
	protected Rigidbody rig;
	
	public override void init ()
	{
		rig = rigidbody;
		hasRigidBody = rig != null;
		base.init ();
	}
	
	/// <summary>
	/// One step with vY 0, forceY -0.5 and fY 0.998 gives vY -0.499.
	/// </summary>
	public override void update ()
	{
		vX += forceX;
		vY += forceY;
		
		vX *= fX;
		vY *= fY;
		
		if(hasRigidBody)
			rig.velocity = new Vector3(vX*80, vY*80);
		else
			base.update ();
	}
	
	protected virtual void goSpeed(float speed)
	{
		vX += aX*speed;
	}
}
