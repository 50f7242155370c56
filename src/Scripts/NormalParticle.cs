using UnityEngine;

// A particle pushed by a constant force and slowed by friction.
public class NormalParticle : BaseParticle
{
	public float forceX;
	public float forceY = -.5f;
	public float fX = .98f;
	public float fY = .98f;

	public override bool update()
	{
		vX += forceX;
		vY += forceY;

		vX *= fX;
		vY *= fY;

		return base.update();
	}
}
