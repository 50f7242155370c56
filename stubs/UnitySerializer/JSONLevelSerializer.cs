// Replacement for the Unity Serializer save plugin: JSONLevelSerializer saves the fields of an object tree's
// components to JSON and writes them back onto the live objects, with the framework's System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class JSONLevelSerializer
{
	// { "objectName": { "ComponentType": { "field": value, ... }, ... }, ... }, the tree's root first.
	public static string SaveObjectTree(GameObject root)
	{
		var tree = new JsonObject();
		save(root.transform, root.GetComponent<PrefabIdentifier>(), tree);
		return tree.ToJsonString();
	}

	public static void LoadObjectTree(string json, Action<JSONLevelLoader> onComplete)
	{
		try
		{
			GameObject root = null;
			foreach (var obj in JsonNode.Parse(json).AsObject())
			{
				GameObject go = root == null ? GameObject.Find(obj.Key) : find(root.transform, obj.Key);
				if (go == null)
					throw new InvalidOperationException("no object named " + obj.Key);
				if (root == null)
					root = go;
				foreach (var comp in obj.Value.AsObject())
				{
					Component c = null;
					foreach (Component k in go.GetComponents<Component>())
						if (k.GetType().Name == comp.Key)
							c = k;
					if (c == null)
						c = go.AddComponent(comp.Key);
					read(comp.Value, c.GetType(), c);
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError("JSONLevelSerializer: cannot load the object tree: " + e.Message);
			return;
		}
		onComplete(new JSONLevelLoader());
	}

	// Only the components PrefabIdentifier.Components names, when the root has one; else every MonoBehaviour.
	static void save(Transform t, PrefabIdentifier id, JsonObject tree)
	{
		var comps = new JsonObject();
		foreach (Component c in t.GetComponents<Component>())
		{
			string n = c.GetType().Name;
			if (id != null ? id.Components.Contains(n) : c is MonoBehaviour && !(c is PrefabIdentifier))
				comps[n] = write(c, c.GetType());
		}
		tree[t.name] = comps;
		for (int i = 0; i < t.childCount; i++)
			save(t.GetChild(i), id, tree);
	}

	static GameObject find(Transform t, string name)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (c.name == name)
				return c.gameObject;
			GameObject g = find(c, name);
			if (g != null)
				return g;
		}
		return null;
	}

	static bool isList(Type t)
	{
		return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
	}

	static bool serializable(Type t)
	{
		if (t.IsPrimitive || t.IsEnum || t == typeof(string))
			return true;
		if (t.IsArray)
			return t.GetArrayRank() == 1 && serializable(t.GetElementType());
		if (t.IsGenericType)
			return isList(t) && serializable(t.GetGenericArguments()[0]);
		return !typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
			&& !t.IsAbstract && t != typeof(object) && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null);
	}

	// Public fields and [SerializeField] ones, not [NonSerialized], of a serializable type, up to the engine's classes.
	static IEnumerable<FieldInfo> fields(Type t)
	{
		for (; t != null && t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && serializable(f.FieldType))
					yield return f;
	}

	static JsonNode write(object v, Type t)
	{
		if (v == null)
			return null;
		if (t.IsEnum)
			return JsonValue.Create(v.ToString());
		if (t.IsPrimitive || t == typeof(string))
			return JsonSerializer.SerializeToNode(v, t);
		if (t.IsArray || isList(t))
		{
			Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
			var a = new JsonArray();
			foreach (object o in (IEnumerable)v)
				a.Add(write(o, e));
			return a;
		}
		var obj = new JsonObject();
		foreach (FieldInfo f in fields(t))
			obj[f.Name] = write(f.GetValue(v), f.FieldType);
		return obj;
	}

	static object read(JsonNode n, Type t, object current)
	{
		if (n == null)
			return null;
		if (t.IsEnum)
			return Enum.Parse(t, n.GetValue<string>());
		if (t.IsPrimitive || t == typeof(string))
			return JsonSerializer.Deserialize(n, t);
		if (t.IsArray || isList(t))
		{
			JsonArray a = n.AsArray();
			Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
			IList l = t.IsArray ? Array.CreateInstance(e, a.Count) : (IList)Activator.CreateInstance(t);
			for (int i = 0; i < a.Count; i++)
			{
				if (t.IsArray)
					l[i] = read(a[i], e, null);
				else
					l.Add(read(a[i], e, null));
			}
			return l;
		}
		object obj = current ?? Activator.CreateInstance(t);
		foreach (var p in n.AsObject())
			foreach (FieldInfo f in fields(t))
				if (f.Name == p.Key)
				{
					f.SetValue(obj, read(p.Value, f.FieldType, f.GetValue(obj)));
					break;
				}
		return obj;
	}
}
