using UnityEngine;

public class Meter : MonoBehaviour{


	//this class is for the piece that changes width while the frame stays the same.
	//NOTE: an alternative would be to move the gauge texture in the gauge animatior - probably better for performance
	private tk2dSlicedSprite spr;
	private float fullWidth;
	[SerializeField]
	private float minWidth;
	
	void Start()
	{
		spr = GetComponentInChildren<tk2dSlicedSprite>();
		// fullWidth is the sprite's width at Start.
		fullWidth = spr.dimensions.x;
	}
	
	public void update(float percent)
	{
		// Width is minWidth + percent × (fullWidth − minWidth); e.g. 10, 110 and 0.5 give 60.
		float width = minWidth + percent * (fullWidth - minWidth);
		spr.dimensions = new Vector3(width,spr.dimensions.y,1);
	}
}
