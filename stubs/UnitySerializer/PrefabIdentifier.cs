// Replacement for the Unity Serializer save plugin: PrefabIdentifier, the component naming the saved components.
using System.Collections.Generic;
using UnityEngine;

public class PrefabIdentifier : MonoBehaviour
{
	public List<string> Components = new List<string>();
}
