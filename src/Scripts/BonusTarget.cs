/*
 * Registers scene objects as invisible bonus spawn targets and hands one out on request. Awake
 * adds each target to a static list and OnDestroy removes it. getTarget either picks uniformly or,
 * when a goat holder exists outside "Explosive Goat" mode, sorts by distance to that holder and
 * favours the nearest ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusTarget : MonoBehaviour {

	public Vector2 dimensions;
	public static BonusTarget initialTarget;


	void Awake () {
		// The object with this exact name is kept apart as initialTarget and never enters the pool
		// that getTarget draws from.
		if(name == "Bonus_Cube_init" )	{
			initialTarget = this;
		} else {
			targets.Add (this);	
		}
		renderer.enabled = false;
		dimensions = renderer.bounds.extents;
		Destroy(GetComponent<tk2dSprite>());
	}

	static List<BonusTarget> targets = new List<BonusTarget>();
	static Vector3[] lastTarget = null;
	public static BonusTarget getTarget () {
		BonusTarget actualTarget = null;
		BonusTarget[] targets2 = targets.ToArray ();
		// The uniform branch needs at least one registered target; with an empty list, index 0 is
		// out of range.
		if (Random.value > 0.5f && MainChar.theOneWithTheGoat != null && FPI.sessionStats.currentMode != "Explosive Goat" ) {
			System.Array.Sort (targets2, comparer);
			// Negative results clamp to 0, so about half the calls pick the closest target. For
			// example, 10 targets, a value of 0.8 and factors 0.9, 0.7 and 0.8 give 0.403 × 9 ≈
			// 3.63, which is index 3.
			actualTarget = targets2[(int)aimFor(0, (float)targets2.Length-1, 3, 0, targets2.Length)];
		}
		else {
			actualTarget = targets [Random.Range(0 , targets.Count)];
		}
		return actualTarget;
	}

	/// <summary>
	/// Starts from a value in [0,1), shrinks it by precision factors each in [0.6,1) and scales it
	/// by randomness. It then flips the sign half the time, offsets by center and clamps.
	/// </summary>
	static float aimFor (float center, float randomness, int precision = 4, float min = -100000, float max = 100000) {
		float randomnessNum = Random.value;
		while (precision-- > 0) {
			float addPrecision = 0.6f + Random.value * 0.4f;
			randomnessNum *= addPrecision;
		}
		randomnessNum *= randomness;
		if (Random.value > 0.5f) {
			randomnessNum *= -1;		
		}
		randomnessNum += center;
		randomnessNum = Mathf.Clamp (randomnessNum, min, max);

		return randomnessNum;
	}

	static int comparer(BonusTarget x, BonusTarget y) {
		Vector3 pos = MainChar.theOneWithTheGoat.transform.position;
		return (int)((x.transform.position -pos).sqrMagnitude - (y.transform.position - pos).sqrMagnitude);
	}

	public static void wipeTargets () {
		targets.Clear();
	}
	
	void OnDestroy () {
		if(targets.Contains(this)) {
			targets.Remove(this);
		}
	}

	internal static void MakeAvailable (int myBlock) {
	}
}
