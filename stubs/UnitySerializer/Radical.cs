// Replacement for the Unity Serializer save plugin: Radical helpers.
using System;
using UnityEngine;

public static class Radical
{
	public static void RemoveComponent(GameObject go, Type type)
	{
		Component c = go.GetComponent(type);
		if (c != null)
			UnityEngine.Object.DestroyImmediate(c);
	}
}
