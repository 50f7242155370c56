/*
 * One mission: its group, trigger, difficulty, goal and progress, an id joined from group,
 * difficulty and trigger, and a bracketed text of id, status and progress for saving.
 */
using UnityEngine;

public class MissionVO {
	public string id;
	public string group;
	public string trigger;
	public string key;
	public string resetTrigger = string.Empty;
	public int advancement;
	public int goal;
	public int difficulty;
	public bool lowerIsBetter;
	public MissionStatus missionStatus;

	public MissionVO (string group, string trigger, int difficulty, string key, int goal, int advancement) {
		this.group = group;
		this.trigger = trigger;
		this.difficulty = difficulty;
		this.key = key;
		this.goal = goal;
		this.advancement = advancement;
		id = group + "_" + difficulty + "_" + trigger;
		missionStatus = (key == string.Empty) ? MissionStatus.ready : MissionStatus.locked;
	}

	public float percent {
		get {
			// Progress as a fraction of the goal, held to 0..1: advancement 3 of goal 4 gives
			// 0.75, and 6 of 4 still gives 1.
			return Mathf.Clamp01((float)advancement / goal);
		}
	}

	// read back by MissionMaster.parse: no ',', '=', '[' or ']' inside the values
	public string serialize () {
		// The status is written as its enum number, so reordering MissionStatus changes which
		// status a saved number stands for.
		return "[id=" + id + ",missionStatus=" + (int)missionStatus + ",advancement=" + advancement + "]";
	}
}
