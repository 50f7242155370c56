using UnityEngine;

// A pooled score popup: shows its text, drifts up for a second and goes back to the pool,
// or stays where it is when asked to.
public class GamePopup : MonoBehaviour
{
	tk2dTextMesh text;
	int life = -1;
	float vY;

	public void show(string txt, bool stay)
	{
		if (text == null)
			text = GetComponentInChildren<tk2dTextMesh>();
		text.text = txt;
		text.Commit();
		life = stay ? -1 : 60;
		vY = 3;
	}

	void FixedUpdate()
	{
		if (life < 0)
			return;
		transform.position += new Vector3(0, vY, 0);
		vY *= .9f;
		if (--life == 0)
			GetComponent<Pooled>().pool();
	}
}
