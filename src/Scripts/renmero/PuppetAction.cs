/*
 * Wraps either a parameterless callback or one that takes an object array, together with an order
 * and a fix flag. exec and execObj each run only their own delegate, and only while act is true.
 */
using System;
using UnityEngine;

internal class PuppetAction
{
    [Range(-1, 2)]
    public int order;
    public Action action;
    public Action<object[]> actionObj;
    public bool act = true;

    public bool fix;

    public PuppetAction(Action act, int order)
    {
        action = act;
        this.order = order;
    }

    public PuppetAction(Action<object[]> act, int order)
    {
        actionObj = act;
        this.order = order;
    }

    internal void execObj(object[] parms)
    {
        if (actionObj != null && act)
        {
            actionObj(parms);
        }
    }

    internal void exec()
    {
        if (action != null && act)
        {
            action();
        }
    }
}
