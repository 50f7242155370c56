/*
 * Shows every child UIToto when called, or hides them when DeactivateInstead is set.
 */
using UnityEngine;

public class ReactionActivateTotos : UIReaction {

	public bool DeactivateInstead;
	public bool showTrueColor;
	public float distributeSpan;

	UIToto[] totos;

	void Awake(){
		overrideBaseBehavior = false;
		totos = GetComponentsInChildren<UIToto>();
	}

	void Start(){
		// Sorts by descending myIndex, so the reverse loop in onCalled visits the totos in
		// ascending myIndex order.
		System.Array.Sort(totos, comparer);
	}

	int comparer(UIToto x, UIToto y){
		return y.myIndex - x.myIndex;
	}

	public override void onCalled(GameObject go, bool instant) {
		for (int i = totos.Length; i-->0; ) {
			if(!DeactivateInstead){
				totos[i].show(distributeSpan);
			} else {
				totos[i].hide();
			}
		}
	}
}
