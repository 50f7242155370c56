// Stand-in for 2D Toolkit: text meshes, fonts, the camera and the platform switch. Plain holders of their values.
using UnityEngine;

public class tk2dFontData : MonoBehaviour { }

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public tk2dFontData font;
	public float Spacing;

	public void Commit() { }
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
}

public class tk2dSystem
{
	public static string CurrentPlatform = "";
}

// an editor-side collection source: the game only names it in a field
public class tk2dSpriteCollection : MonoBehaviour { }
