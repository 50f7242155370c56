using UnityEngine;

/// <summary>
/// Has no behaviour of its own; only its presence on a GameObject can matter.
/// </summary>
public class LocalVIP2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
