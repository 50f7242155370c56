/*
 * Plays a quick hit burst: the sprite scale is reset to 0.5 and eased in to 2 over 0.07 s, and
 * then the object returns itself to its pool. init caches the components and must run before
 * similiInit, which replays the effect.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Smack : MonoBehaviour , IPoolable
{
    Pooled pool;
    Puppet pup;
    tk2dSprite spr;

    public void init()
    {
        spr = GetComponent<tk2dSprite>();
        pup = GetComponent<Puppet>();
        pool = GetComponent<Pooled>();
        similiInit();
    }

    public void similiInit()
    {
        spr.scale = new Vector3(0.5f, 0.5f, 1);
        pup.Tween(spr, .07f, new TweenParms().
                                Prop("scale", new Vector3(2, 2, 1)).
                                Ease(EaseType.EaseInQuad).
                                OnComplete(() => { pool.pool(); })
                                , "tween");

    }
}
