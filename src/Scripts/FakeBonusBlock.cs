/*
 * Bonus block whose touch only makes it disappear and reports "nothing".
 */
using UnityEngine;

public class FakeBonusBlock : BonusBlock {

	public override string touch (MainChar mChar, Vector3 normal) {
		disappear ();
		return "nothing";
	}
		
}
