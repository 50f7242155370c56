using System;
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
		for (Type t = target as Type ?? target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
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

	public static void Frames(int n) { UnityEngine.Host.Run(n); }
}
