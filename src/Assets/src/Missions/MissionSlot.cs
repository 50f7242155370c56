/*
 * Holds one mission and moves its status. receiveMission turns a ready mission into chosen and
 * listens on MissionMaster.caller for its trigger and reset events. Each trigger adds one to the
 * advancement, up to the goal, and each reset sets it back to zero. simpleUpdate marks the mission
 * finishedThisRun once the default check passes. releaseLastMission stops listening and turns
 * finishedThisRun into finished, or chosen back into ready.
 */
using UnityEngine;

public class MissionSlot {
	public MissionVO mission;
	bool listening;

	/// <summary>
	/// Starts with a noMission placeholder so that mission is set before any receiveMission.
	/// </summary>
	public MissionSlot () {
		mission = new MissionVO("null", "null", 0, "null", 1, 0);
		mission.missionStatus = MissionStatus.noMission;
	}

	public void receiveMission (MissionVO newMission) {
		// Must run before the assignment, because stopListening cancels by the current mission's
		// trigger names.
		stopListening ();
		mission = newMission;
		if(mission.missionStatus == MissionStatus.ready) {
			mission.missionStatus = MissionStatus.chosen;
		}
		if(mission.missionStatus != MissionStatus.noMission) {
			// MissionMaster.incrementMission(trigger, 1) only Calls the trigger
			MissionMaster.caller.Listen(mission.trigger, onTrigger);
			if(mission.resetTrigger != string.Empty) {
				MissionMaster.caller.Listen(mission.resetTrigger, onReset);
			}
			listening = true;
		}
	}

	public void releaseLastMission () {
		stopListening ();
		if(mission.missionStatus == MissionStatus.finishedThisRun) {
			mission.missionStatus = MissionStatus.finished;
			MissionMaster.caller.Call("updateTotalFinished");
		} else if(mission.missionStatus == MissionStatus.chosen) {
			mission.missionStatus = MissionStatus.ready;
		}
	}

	void stopListening () {
		if(listening) {
			MissionMaster.caller.CancelListen(mission.trigger, onTrigger);
			MissionMaster.caller.CancelListen(mission.resetTrigger, onReset);
			listening = false;
		}
	}

	void onTrigger () {
		if(mission.missionStatus == MissionStatus.chosen) {
			// Capped at goal: with goal 3 and advancement 3, another trigger leaves it at 3.
			mission.advancement = Mathf.Min(mission.goal, mission.advancement + 1);
			simpleUpdate ();
		}
	}

	void onReset () {
		if(mission.missionStatus == MissionStatus.chosen) {
			mission.advancement = 0;
			simpleUpdate ();
		}
	}

	public virtual void simpleUpdate () {
		if(mission.missionStatus == MissionStatus.chosen && MissionMaster.defaultMissionCheck(this)) {
			mission.missionStatus = MissionStatus.finishedThisRun;
		}
	}

	// progress comes from the trigger and reset events: nothing to prepare when a game begins
	public void beginGameplay () {
	}

	public string serialize () {
		return "[index=" + System.Array.IndexOf(MissionMaster.slots, this) + ",id=" + mission.id + ",advancement=" + mission.advancement + "]";
	}
}
