using UnityEngine;

//an image put back in the middle of its place whatever the anchor of its current sprite
public class CenteredImage : MonoBehaviour {

	private Vector3 place;

	void Awake()
	{
		place = transform.localPosition;
	}

	public void CenterMe()
	{
		transform.localPosition = place;
		Vector3 offset = renderer.bounds.center - transform.position;
		Vector3 pos = transform.position;
		pos.x -= offset.x;
		pos.y -= offset.y;
		transform.position = pos;
	}
}
