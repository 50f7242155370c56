/*
 * Base for a particle that lives only while on screen. initMe caches the transform and its parent,
 * begin caches limits from the shared particleCam, and update moves and spins the particle. update
 * returns whether the particle is still within 30 pixels of the screen.
 */
using UnityEngine;

public class BaseParticle : MonoBehaviour
{
    #region Fields

    protected Transform par;
	protected float maxX;
	protected float maxY;
    public static Camera particleCam;
	public float vY;
	public float vX;
    public float vR;

	protected Transform rg;
    public bool preloaded;
    #endregion

    public virtual bool update()
	{
        // Returns true if initMe has not run yet.
        if (rg == null)
            return true;

        rg.Translate(vX, vY, 0, par); 
		rg.Rotate(0, 0, vR); 
        var screenPos = particleCam.WorldToScreenPoint(rg.position);
		return screenPos.x > -30 && screenPos.x < maxX && screenPos.y > -30 && screenPos.y < maxY;
	}

    public virtual void begin()
    {
		maxX = particleCam.pixelWidth + 30;
		maxY = particleCam.pixelHeight + 30;
    }

    public virtual void initMe()
    {
        par = transform.parent;
        rg = transform;
    }
	
	void OnDestroy() {
	}
}
