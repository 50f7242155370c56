using UnityEngine;

// One colour for all the sprites below it (it can be tweened as "color").
public class ColorUnifier : MonoBehaviour {
	Color _color = Color.white;

	public Color color{
		get{ return _color; }
		set{
			_color = value;
			foreach(tk2dBaseSprite spr in GetComponentsInChildren<tk2dBaseSprite>())
				spr.color = value;
		}
	}
}
