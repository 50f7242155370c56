/*
 * Implements a pooled slash hitbox owned by a MainChar. It plays a "burst" animation, keeps its
 * collider on for only a few ticks, and when the animation ends it shrinks to 0.7 in 0.04 s and
 * returns to the pool. enterCollision relays touches by SendMessage with a CollisionInfo tagged
 * "bubble". attackCollision answers hits with weakCollision and acts on geysers and party balls.
 * init caches components, and init2 must follow once myMaster is set.
 */
using System;
using System.Linq;

using UnityEngine;

public class SlashDash : MonoBehaviour, ICollidable, IPoolable
{
    Puppet pup;
    Pooled pool;
    tk2dSprite spr;
    tk2dSpriteAnimator spra;
    string colIdentity = "bubble";
    public MainChar myMaster;
    /// <summary>
    /// Initial slashes are scaled to 2.3 and stay active for 9 ticks, and Seeker does not count
    /// their repels.
    /// </summary>
    public bool initial;
    /// <summary>
    /// Holds the last kind hit ("null" after init2, then "enemy" or "geyser"); touchedThings counts
    /// those hits.
    /// </summary>
    public string touchedThing;
    int touchedThings;

    public void init()
    {

        pool = GetComponent<Pooled>();
        pup = GetComponent<Puppet>();
        spr = GetComponent<tk2dSprite>();
        spra = GetComponent<tk2dSpriteAnimator>();

        similiInit();
    }

    public void similiInit()
    {
        collider.enabled = true;

        spra.Play("burst");
        // Completion of the burst clip starts the shrink, and the end of that tween pools the
        // object.
        spra.AnimationCompleted = finishSlash;
        spr.scale = new Vector3(1, 1);
    }

    private void finishSlash(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        pup.Tween(spr, .04f, new Holoville.HOTween.TweenParms().
                                Prop("scale", new Vector3(.7f, .7f)).
                                Ease(Holoville.HOTween.EaseType.EaseInQuad).OnComplete(finishSlash2), "spspxs");
    }

    private void finishSlash2()     
    {
        pool.pool();
    }


    void comeBack(Holoville.HOTween.TweenEvent p_callbackData)
    {
        pup.Tween(spr, .1f, new Holoville.HOTween.TweenParms().
                                Prop("scale", new Vector3(1,1)).
                                Ease(Holoville.HOTween.EaseType.EaseOutQuart).OnComplete(comeBack), "spspxs");
    }

    public void init2(bool initial = false)
    {
        touchedThing = "null";
        touchedThings = 0;

        this.initial = initial;

        if (initial)
        {
            transform.localScale = new Vector3(2.3f, 2.3f, 2.3f);
            pup.WaitToDo(disableCollider, 3*3);
        }

        else
        {

            // Scale grows with the master's advantage, clamped at 0: advantage 0 gives 1.15 and
            // advantage 2 gives 1.45. In the three goat modes the advantage is -0.1, giving 1.135.
            float adv = Mathf.Max(0, myMaster.calculateAdvantage());

            if (FPI.sessionStats.currentMode == "Assassin Goat" || FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
            {
                adv = -0.1f;
            }

            float xs = 1.05f + 0.1f + adv * .15f;
            // Non-initial slashes can hit for 4 ticks only.
            int toLive = 4;
            
            transform.localScale = new Vector3(xs, xs, xs);
            pup.WaitToDo(disableCollider, toLive);
        }

        spr.color = myMaster.SaturatedColor;

    }

    void disableCollider()
    {
        collider.enabled = false;
    }

    private void finishSlash()
    {
        pool.pool();
    }

    public void enterCollision(GameObject other, string type, Bounds bounds)
    {
        // Calls the method named by type on the other object, with this slash as toucher; objects
        // without that method are skipped.
        other.SendMessage(type, new CollisionInfo(this, colIdentity), SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void attackCollision(CollisionInfo inf)
    {
        // A reply marked as answering is not answered again. The reply is sent as weakCollision,
        // which, for example, knocks a Seeker back.
        if (!inf.answering)
        {
            touchedThing = "enemy";
            touchedThings++;
            inf.toucher.SendMessage("weakCollision", new CollisionInfo(this, colIdentity, true), SendMessageOptions.DontRequireReceiver);
        }



        if (inf.tag == "trappingBubble")
        {
            Vector3 dif = inf.toucher.collider.bounds.center - collider.bounds.center;
            dif.z = 0;
            dif.Normalize();
        }

        else if (inf.tag == "geyser")
        {
            touchedThing = "geyser";
            touchedThings++;
            // Geysers are touched with no toucher and a zero vector.
            inf.toucher.GetComponent<PropellerBubble>().touch(null, new Vector3());
        }

        else if (inf.tag == "ball")
        {
            var pb = inf.toucher.GetComponent<PartyBall>();

            if (pb != null)
            {
                // The ball is kicked along the direction from the slash to the ball, with length
                // 20.
                Vector2 dif = pb.transform.position - transform.position;
                dif.Normalize();

                dif *= 20;

                pb.getKicked(myMaster, dif);
            }
        }
    }

    public Collider getCollider(string type)
    {
        return null;

    }
}
