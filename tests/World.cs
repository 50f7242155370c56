using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// What the tests share: they play the host's part, making the objects a scene or prefab would hold.
static class World
{
	// a live object with its components, under a parent if given (Awake runs as each is added)
	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// an inspector field, public or not
	// (a static one when target is the class's Type, e.g. typeof(GameMaster))
	public static void Set(object target, string field, object value)
	{
		// A Type target means a static field. The loop walks the base types because DeclaredOnly
		// finds only fields declared on the type itself, and private base fields are not seen from
		// a subclass otherwise.
		for (Type t = target as Type ?? target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			// A static field takes null as its target.
			if (f != null) { f.SetValue(f.IsStatic ? null : target, value); return; }
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	public static T Get<T>(object target, string field)
	{
		for (Type t = target as Type ?? target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(f.IsStatic ? null : target);
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	// an empty world in the interface state after the boot: Master started with a new bus, no puppets, no pool
	public static void Fresh()
	{
		UnityEngine.Host.Clear();
		UnityEngine.Host.errors.Clear();
		// The static puppets, game state, bus, start flag and pool are replaced, so nothing
		// registered in an earlier test reaches this one.
		Set(typeof(PuppetMaster), "staticPuppets", new Dictionary<ActiveState, Puppet>());
		Set(typeof(PuppetMaster), "_gameState", ActiveState.Interface);
		Set(typeof(Master), "_caller", new Caller());
		// Master counts as started, as it would be after the boot.
		Set(typeof(Master), "started", true);
		Set(typeof(Pooled), "cache", new Dictionary<string, Stack<GameObject>>());
		ControllerPage.inputBlocked = ControllerPage.inputBlocked2 = ControllerPage.inputBlocked3 = false;
		ControllerPage.currentControllerPages.Clear();
		FPI.unlockShow.Clear();
		GameMaster.helper = null;
	}

	public static void Frames(int n) { UnityEngine.Host.Run(n); }
}
