/*
 * Implements a smoke trap built on CurseSmoke. It starts at scale 2, black and inactive, and after
 * 30 ticks it flashes white and shrinks to 0.5. Its collider turns on 3 ticks into the pop, and it
 * pools itself after 8. Each non-ghost MainChar that enters is collected. Two ticks after any
 * entry, the collected characters are sorted by squared distance to the smoke, and the nearest
 * receives "weakCollision" tagged "ghostTrap".
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class SwapGhostSmoke :  CurseSmoke, ICollidable
{
    Collider col;
    tk2dSprite top2, back2;

    public override void init()
    {
        base.init();
        col = collider;
        back2 = transform.FindChild("back").GetComponent<tk2dSprite>();
        top2 = transform.FindChild("top").GetComponent<tk2dSprite>();
    }

    /// <summary>
    /// Recreated by each init2, so entries from earlier uses are dropped.
    /// </summary>
    List<Transform> touchers;

    public override void init2(Transform toFol, float range)
    {
        touchers = new List<Transform>();
        transform.localScale = new Vector3(2f, 2f, 1);
        base.init2(toFol, range);
        // Disabled after base.init2, so nothing is caught during the lead-in.
        col.enabled = false;

        pup.WaitToDo(pop, 15 * 2);

        top2.color = new Color(0, 0, 0, 1);
        back2.color = new Color(0, 0, 0, 1);
    }

    void pop()
    {
        top2.color = new Color(1, 1, 1, 1);
        back2.color = new Color(1, 1, 1, 1);

        pup.Tween(transform, .15f, new TweenParms().Prop("localScale", new Vector3(.5f, .5f, 1))
            .Ease(EaseType.EaseInBack), "pop");

        pup.WaitToDo(pop2, 3);

        pup.WaitToDo(pop3, 8);
    }

    void pop2()
    {
        col.enabled = true;
    }

    void pop3()
    {
        pool.pool();
    }

    /// <summary>
    /// Overridden to do nothing, so CurseSmoke's LateUpdate does not run here.
    /// </summary>
    protected override void LateUpdate()
    {
        return;
    }

    public void enterCollision(GameObject other, string type, Bounds bounds)
    {
        if (other.GetComponent<MainChar>() && ! other.GetComponent<MainChar>().isGhost)
        {
            touchers.Add(other.transform);
        }

        // This is scheduled for every entry, so enterCollision2 can run several times and message
        // the nearest character each time.
        pup.WaitToDo(enterCollision2, 2);
    }

    private void enterCollision2()
    {
        touchers.Sort(sortTouchers);

        if (touchers.Count > 0)
        {
            touchers[0].SendMessage("weakCollision", new CollisionInfo(this, "ghostTrap"), SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Compares the difference of squared distances; for example, 9 and 25 give -16, so the first
    /// transform sorts first.
    /// </summary>
    int sortTouchers(Transform x, Transform y)
    {
        return (int) ((x.position - transform.position).sqrMagnitude - (y.position - transform.position).sqrMagnitude);
    }

    public Collider getCollider(string type)
    {
        return null;
    }
}
