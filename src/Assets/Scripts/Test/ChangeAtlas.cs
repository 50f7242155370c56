using UnityEngine;

/// <summary>
/// Runs in edit mode too; it holds source, destination and filter settings.
/// </summary>
[ExecuteInEditMode]
public class ChangeAtlas : MonoBehaviour
{
	public tk2dSpriteCollection source;
	public tk2dSpriteCollection destination;
	public bool change;
    public string nameFilter=string.Empty;
	
	// Update is called once per frame
	void Update () {
	}
}
