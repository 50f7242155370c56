/*
 * Shows how many registered missions are finished out of a shared target, as a text label, a
 * clipped bar and a completion badge. Start subscribes to mission and master events, finds the
 * child sprites, then draws once; setMax changes the target for every gauge and broadcasts
 * maxUpdated so each one redraws.
 */
using UnityEngine;


public class MissionFinishedGauge : MonoBehaviour {
	tk2dClippedSprite gauge;
	tk2dTextMesh text;
	tk2dSprite completedSprite;
	tk2dSprite goalSprite;

	/// <summary>
	/// Target shared by all gauges; changing it through setMax tells the listening gauges.
	/// </summary>
	static int max = 100;
	
	void Start () {
		MissionMaster.caller.Listen("updateTotalFinished", onUpdateTotalFinished);
		MissionMaster.caller.Listen("updateTotalFinishedOnShow", simpleUpdate);
		Master.caller.Listen("maxUpdated", onMaxUpdated);
		gauge = GetComponentInChildren<tk2dClippedSprite>();
		text = GetComponentInChildren<tk2dTextMesh>();
		completedSprite = transform.FindChild("missionBG/missionBGCompleted").GetComponent<tk2dSprite>();
		goalSprite = transform.FindChild("missionBG/missionGoal").GetComponent<tk2dSprite>();
		onMaxUpdated ();
		onUpdateTotalFinished ();
	}

	void onMaxUpdated () {
		simpleUpdate ();
	}

	public static void setMax (int val) {
		max = val;
		Master.caller.Call ("maxUpdated");
	}

	void onUpdateTotalFinished () {
		// The animated path only runs while the gauge is active; updateTotalFinishedOnShow redraws
		// whatever its state.
		if(gameObject.activeInHierarchy)
			animUpdate ();
	}

	void simpleUpdate () {
		int count = MissionMaster.getCompletedMissionCount ();
		count = Mathf.Min (count, max);
		text.text = count + "/" + max + " QUESTS COMPLETED";
		// Count is clamped to max first, so the clip fraction stays within 0..1; 30 of 100 fills
		// 0.3 of the width.
		gauge.clipTopRight = new Vector2 ((float)count/(float)max, 1);
		// Integer division with count at most max: 73/100 gives 0, and only 100/100 gives 1 and
		// shows the badge.
		if ((count / max) >= 1) {
			completedSprite.color = new Color (1,1,1,1);
		} else {
			completedSprite.color = new Color (1,1,1,0);
		}
		text.Commit ();
	}

	void animUpdate () {
		simpleUpdate ();
	}



}
