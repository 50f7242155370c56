/*
 * Each physics step sets local x to the starting x plus the parent's x times parallaxEffect: with
 * a starting x of 10, a parent at 100 and an effect of 0.5, the result is 60.
 */
using UnityEngine;

public class ParallaxElement : MonoBehaviour {

	float startingX;
	public float parallaxEffect;
	Transform trans, par;

	void Awake () {
		startingX = transform.localPosition.x;
		trans = transform;
		par = trans.parent;
	}

	void FixedUpdate () {
		Vector3 pos = trans.localPosition;
		pos.x = startingX + par.localPosition.x * parallaxEffect;
		trans.localPosition = pos;
	}
}
