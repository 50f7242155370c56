using UnityEngine;

//writes a label in the editor's scene view next to a gizmo; the game itself draws nothing
public static class TextGizmo {

	public static void Draw(Vector3 position, string text)
	{
	}
}
