/*
 * Holds a PuppetAction that a Puppet runs after a countdown, along with a tag that names it. doIt
 * runs the action once: it asks the puppet to discard the delay by its tag and then drops its
 * references, so later calls do nothing. destroy cancels the action in the same way without
 * running it.
 */
using System;

internal class Delay
{
    public int time;
    public PuppetAction act;
    private  object[] parms;
    public Puppet myPuppet;
    public string tag;
    /// <summary>
    /// Keeps the starting value of time, since time itself may be counted down.
    /// </summary>
    public int intinitialTime;
    public bool enabled = true;
    private bool destroyed;

    public Delay(int time, Action act, Puppet myPuppet, string tag, int order=0, bool fix=true)
    {
        intinitialTime = time;
        this.time = time;
        this.act = new PuppetAction(act, order);
        this.myPuppet = myPuppet;
        this.tag = tag;
        this.act.fix = fix;
        if (myPuppet == null)
        {
            UnityEngine.Debug.Log(" what the fuck mate");
        }
    }

    public Delay(int time, PuppetAction act, Puppet myPuppet, string tag, bool fix=true)
    {
        intinitialTime = time;
        this.time = time;
        this.act = act;
        this.myPuppet = myPuppet;
        this.tag = tag;
        this.act.fix = fix;
    }

    public Delay(int time, Action<object[]> act, Puppet myPuppet, string tag, object[] parms, int order=0, bool fix=true)
    {
        this.intinitialTime = time;
        this.act = new PuppetAction(act, order);
        this.time = time;
        this.myPuppet = myPuppet;
        this.tag = tag;
        this.parms = parms;
        this.act.fix = fix;
    }

    internal void destroy()
    {
        if(act != null)
            act.act = false;
        destroyed = true;
        act = null;
        myPuppet = null;
    }

    internal void doIt()
    {
        if(destroyed)
            return;

        // Runs before the action, so if the action schedules a delay with the same tag it is not
        // discarded.
        myPuppet.DiscardDelay(tag);
        if (act.action != null)
		{
			act.exec();
		}
		else
		{
			// parms is set only by the third constructor; the other constructors leave it null.
			act.execObj(parms);
		}
        act = null;
        destroyed = true;
        myPuppet = null;
    }

    public Delay Clone()
    {
        Delay copy = (Delay)MemberwiseClone();
        if (act != null)
            copy.act = new PuppetAction(act.action, act.order) { actionObj = act.actionObj, act = act.act, fix = act.fix };
        return copy;
    }
}
