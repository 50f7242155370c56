using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

//a reaction of a UI object (or of every object of a UI class, see ClassReactions) to one UI message
public class UIReaction : MonoBehaviour{

	public ReactionTrigger trigger;
	//a reaction that overrides the base behavior holds the hide of its UI object until its tween is done
	public bool overrideBaseBehavior = true;

	private class Running{
		public Tweener tween;
		public bool holds;
	}
	//the tween each kind of reaction last started on an object
	private static Dictionary<GameObject, Dictionary<Type, Running>> running = new Dictionary<GameObject, Dictionary<Type, Running>>();

	protected virtual void Awake()
	{
	}

	public virtual void onCalled(GameObject go, bool instant)
	{
	}

	//stops the tween this kind of reaction left running on the object, and keeps the new one (if any)
	protected void preventTweenOverlap(GameObject go, Tweener t)
	{
		Dictionary<Type, Running> tweens;
		if(!running.TryGetValue(go, out tweens)) running[go] = tweens = new Dictionary<Type, Running>();
		Running last;
		if(tweens.TryGetValue(GetType(), out last)) last.tween.Kill();
		if(t != null)
		{
			Running now = new Running();
			now.tween = t;
			now.holds = overrideBaseBehavior;
			tweens[GetType()] = now;
		}
		else tweens.Remove(GetType());
	}

	internal static bool isHolding(GameObject go)
	{
		Dictionary<Type, Running> tweens;
		if(running.TryGetValue(go, out tweens))
		{
			foreach(Running r in tweens.Values) if(r.holds && !r.tween.isComplete) return true;
		}
		return false;
	}
}
