/*
 * A Puppet that also freezes its TrailRenderer and ParticleSystem when paused and restores them
 * when resumed.
 */
using UnityEngine;

public class SpecialPuppet : Puppet
{
    private ParticleSystem pSys;
    private TrailRenderer trail;
    private float fadeOutTime;
    private bool particlesIsPaused;

    /// <summary>
    /// Both components are optional, and every hook checks each of them for null.
    /// </summary>
    internal override void init()
    {
        base.init();

        pSys = particleSystem;
        trail = GetComponent<TrailRenderer>();
    }

    public override void Pause()
    {
        base.Pause();

        if(trail != null)
        {
            fadeOutTime = trail.time;
            // An infinite trail time keeps the existing segments from fading while paused; the old
            // time is restored on resume.
            trail.time = Mathf.Infinity;
        }

        if(pSys != null)
        {
            // Records whether the system was already paused, so resuming does not restart a system
            // that was paused before.
            particlesIsPaused = pSys.isPaused;
            pSys.Pause();
        }
    }

    protected override void HardPause()
    {
        base.HardPause();

        if (trail != null)
        {
            this.fadeOutTime = trail.time;
            trail.time = Mathf.Infinity;
        }

        if (pSys != null)
        {
            this.particlesIsPaused = pSys.isPaused;
            pSys.Pause();
        }
    }

    public override void Resume()
    {
        base.Resume();

        if (trail != null)
        {
            trail.time = fadeOutTime;
        }

        if (pSys != null && particlesIsPaused == false)
        {
            pSys.Play();
        }
    }

    /// <summary>
    /// Mirrors Resume for the hard pause path.
    /// </summary>
    protected override void HardResume()
    {
        base.HardResume();

        if (trail != null)
        {
            trail.time = fadeOutTime;
        }

        if (pSys != null && particlesIsPaused == false)
        {
            pSys.Play();
        }
    }
}
