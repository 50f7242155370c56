/*
 * Keeps a serialized list of connected objects and draws a coin icon at this node in the editor
 * scene view.
 */
using UnityEngine;

public class ChestNode : MonoBehaviour 
{
	[SerializeField]
	public System.Collections.Generic.List<GameObject> setConnectedObjet;

	private void OnDrawGizmos() 
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawIcon(transform.position, "coin.png", false);
	}
}
