/*
 * Plays a brief pop effect on a pooled object. The object starts at 0.4 scale and fully
 * transparent, then grows to 1.2 over 0.31 s. Its color fades in to opaque black over 0.18 s and
 * out again over the remaining 0.13 s, and the object returns to its pool when the scale tween
 * ends. init caches the components, so it must run before similiInit, which resets and replays the
 * animation.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class PowerupPopEffect : MonoBehaviour , IPoolable
{
    Pooled pool;
    Puppet pup;
    ColorUnifier spr;

    // Use this for initialization
    void Start()
    {
    }

    public void init()
    {
        pool = GetComponent<Pooled>();
        pup = GetComponent<Puppet>();
        spr = GetComponent<ColorUnifier>();

        similiInit();
    }

    /// <summary>
    /// Runs when the "scale" tween completes, so the object is pooled 0.31 s after similiInit.
    /// </summary>
    void finishExplosion() {
        pool.pool();
    }

    public void similiInit()
    {
        transform.localScale = new Vector3(.4f, .4f, 1);
        spr.color = new Color(0, 0, 0, 0f);

        float colSpd = .18f;
        pup.Tween(transform, .31f, new TweenParms().
                                Prop("localScale", new Vector3(1.2f, 1.2f, 1)).
                                Ease(EaseType.EaseOutCubic).OnComplete(finishExplosion), "scale");
        pup.Tween(spr, colSpd, new TweenParms().
                                Prop("color", new Color(0, 0, 0, 1f)).
                                Ease(EaseType.EaseOutQuad), "color");
        // The fade-out waits colSpd seconds so it starts as the fade-in ends, and it lasts .31 -
        // colSpd (0.13 s), so both color tweens end together with the scale tween.
        pup.Tween(spr, (.31f - colSpd), new TweenParms().
                                Prop("color", new Color(0, 0, 0, 0f)).
                                Delay(colSpd), "color2");       
    }
}
