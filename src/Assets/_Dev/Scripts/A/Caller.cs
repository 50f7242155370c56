/*
 * Holds named signals as lists of callbacks, one map for parameterless callbacks and one for
 * callbacks taking a string. Listen and CancelListen edit those lists, Call fires every callback
 * under a name, and Destroy drops all registrations.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Caller {

    /// <summary>
    /// Makes this overload the one chosen when a callback could bind to either Listen overload.
    /// </summary>
    [System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    public void Listen(string toListen, Action action)
    {
        List<Action> actions;
        if (!_fakeEvents.TryGetValue(toListen, out actions))
        {
            // The first listener for a name creates its list; adding one callback twice makes it
            // run twice per Call.
            _fakeEvents[toListen] = actions = new List<Action>();
        }
        actions.Add(action);
    }
    public void Listen(string toListen, Action<string> action)
    {
        List<Action<string>> actions;
        if (!_fakeStringEvents.TryGetValue(toListen, out actions))
        {
            _fakeStringEvents[toListen] = actions = new List<Action<string>>();
        }
        actions.Add(action);
    }

    Dictionary<string, List<Action>> _fakeEvents = new Dictionary<string, List<Action>>();
    Dictionary<string, List<Action<string>>> _fakeStringEvents = new Dictionary<string, List<Action<string>>>();

    public void CancelListen(string toListen, Action action)
    {
        List<Action> actions;
        if (_fakeEvents.TryGetValue(toListen, out actions) && actions.Contains(action))
        {
            // Remove drops only the first match, so a callback added twice needs two cancels.
            actions.Remove(action);
        }
    }

    public void CancelListen(string toListen, Action<string> action)
    {
        List<Action<string>> actions;
        if (_fakeStringEvents.TryGetValue(toListen, out actions) && actions.Contains(action))
        {
            actions.Remove(action);
        }
    }

    public void Call(string signal)
    {
        List<Action> actions;
        if (_fakeEvents.TryGetValue(signal, out actions))
        {
            int k = actions.Count;
            // Runs last to first: for [A, B, C] the order is C, B, A, so a callback that cancels
            // itself only shifts entries already run.
            while (0 < k--)
            {
                actions[k]();
            }
        }
    }

    public void Call(string signal, string param)
    {
        List<Action<string>> actions;
        if (_fakeStringEvents.TryGetValue(signal, out actions))
        {
            int k = actions.Count;
            while (0 < k--)
            {
                actions[k](param);
            }
        }
    }

    internal void Destroy()
    {
        _fakeEvents = new Dictionary<string, List<Action>>();
        _fakeStringEvents = new Dictionary<string, List<Action<string>>>();
    }
}
