/*
 * EventArgs subclass carrying one ActiveState value, given to its constructor.
 */
using UnityEngine;
using System;
public class ActiveEvent : EventArgs
{
    public ActiveState str;
    public ActiveEvent(ActiveState str){this.str=str;}
}
