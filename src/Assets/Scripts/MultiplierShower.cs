using UnityEngine;

// The combo counter a collector carries on his head like a goat: the multiplier as text and a gauge of the
// combo's time left.
public class MultiplierShower : FollowingGoat {
	tk2dTextMesh text;
	tk2dClippedSprite gauge;

	public override void Awake () {
		base.Awake();
		isPowerup = true;
		text = GetComponentInChildren<tk2dTextMesh>();
		gauge = GetComponentInChildren<tk2dClippedSprite>();
	}

	public void setMult (int mult) {
		text.text = "x" + mult;
		text.Commit();
	}

	public void setTimer (float ratio) {
		gauge.clipTopRight = new Vector2(ratio, 1);
	}
}
