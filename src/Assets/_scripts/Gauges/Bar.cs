using UnityEngine;

public class Bar : MonoBehaviour
{
	private tk2dClippedSprite sprite;
	private float _maxVal = 1;
	private float _curVal = 1;
	
	
	void Awake()
	{
		sprite = GetComponentInChildren<tk2dClippedSprite>();
	}
	
	//curVal and maxVal need to be set when mini game actually begins
	public float curVal
	{
		get {return _curVal;}
		set {_curVal = value; update();}
	}
	public float maxVal
	{
		get {return _maxVal;}
		set {_maxVal = value; update();}
	}
	private void update()
	{
		// The clip width is curVal / maxVal, e.g. 30 of 60 shows half the sprite.
		sprite.clipTopRight = new Vector2(_curVal / _maxVal, 1);
	}
}
