using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;

public class ReactionFont : UIReaction{

	public tk2dFontData font;
	public float spacing;
	//colorize text mesh object needs to be a child of UI object
	
	public Vector2 scale = Vector3.one;
	public Color color = Color.white;
	public override void onCalled(GameObject go, bool instant)
	{
		tk2dTextMesh[] tms = go.GetComponentsInChildren<tk2dTextMesh>();
		// Applies to every text mesh under go; Commit rebuilds each mesh so the changes show.
		foreach(tk2dTextMesh tm in tms)
		{
			tm.font = font;
			tm.scale = scale;
			tm.Spacing = spacing;
			tm.color = color;
			tm.Commit();
		}
	}
}
