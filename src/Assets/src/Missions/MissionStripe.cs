/*
 * Shows the mission of the slot it is given. receiveMissionSlot and showNewMission rebuild infos
 * and enable every renderer; update refreshes infos for the mission's current state. Each of these
 * passes the call on to the IMission_Component children, then broadcasts whether new missions can
 * be bought. The will… queries let a caller check first whether a stripe must be highlighted,
 * hidden or refilled. highlightOnCleared runs nextMove once, after waiting highlightDelay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// one mission line of a MissionPage: shows its slot's mission through its IMission_Component children
public class MissionStripe : MonoBehaviour {
	public MissionInfos infos;
	public Action nextMove;
	internal MissionSlot slot;
	[SerializeField] int highlightDelay = 40;
	IMission_Component[] components;
	MissionVO shownMission;
	bool isDebrief;

	/// <summary>
	/// Built on first use from all children, inactive ones included; each component is inited with
	/// this stripe only at that point.
	/// </summary>
	IMission_Component[] items {
		get {
			if(components == null) {
				List<IMission_Component> tmp = new List<IMission_Component>();
				foreach(MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(true)) {
					if(behaviour is IMission_Component) {
						tmp.Add((IMission_Component) behaviour);
					}
				}
				components = tmp.ToArray();
				foreach(IMission_Component item in components) {
					item.init(this);
				}
			}
			return components;
		}
	}

	public void receiveMissionSlot (MissionSlot missionSlot) {
		slot = missionSlot;
		showNewMission ();
	}

	public void update (bool instant, bool isDebrief) {
		// A stripe with no slot yet ignores updates.
		if(slot == null) {
			return;
		}
		this.isDebrief = isDebrief;
		shownMission = slot.mission;
		refreshInfos ();
		foreach(IMission_Component item in items) {
			item.update();
		}
		updateCanBuy ();
	}

	public bool willHighlight () {
		return slot != null && slot.mission.missionStatus == MissionStatus.finishedThisRun;
	}

	public void highlightOnCleared () {
		infos.finished = true;
		foreach(IMission_Component item in items) {
			item.highlight();
		}
		PuppetMaster.WaitToDo(moveOn, highlightDelay);
	}

	void moveOn () {
		// Cleared before the call, so a nextMove runs at most once even if it sets a new one.
		Action next = nextMove;
		nextMove = null;
		if(next != null) {
			next();
		}
	}

	public bool willHideMission () {
		return slot != null && slot.mission.missionStatus == MissionStatus.finishedThisRun;
	}

	public void hideMission () {
		setVisible (false);
	}

	public bool willShowNewMission () {
		// Compares references, so it is true as soon as the slot holds a different MissionVO than
		// the one last shown.
		return slot != null && slot.mission != shownMission;
	}

	public void showNewMission () {
		shownMission = slot.mission;
		refreshInfos ();
		setVisible (true);
		foreach(IMission_Component item in items) {
			item.newMission();
		}
		updateCanBuy ();
	}

	public void forceInvisible () {
		setVisible (false);
	}

	public void forceVisible () {
		setVisible (true);
		update (true, isDebrief);
	}

	void refreshInfos () {
		MissionVO mission = slot.mission;
		infos = new MissionInfos(mission).Advancement(MissionMaster.spacify(mission.advancement) + "/" + MissionMaster.spacify(mission.goal));
		// in a debrief the missions cleared this run are shown unfinished until highlighted
		infos.finished = mission.missionStatus == MissionStatus.finished || (!isDebrief && mission.missionStatus == MissionStatus.finishedThisRun);
		// When set, defaultMissionInfo gets the last word on the infos.
		if(MissionMaster.defaultMissionInfo != null) {
			infos = MissionMaster.defaultMissionInfo(infos);
		}
	}

	void setVisible (bool visible) {
		foreach(Renderer rend in GetComponentsInChildren<Renderer>(true)) {
			rend.enabled = visible;
		}
	}

	void updateCanBuy () {
		BroadcastMessage(MissionMaster.newMissionsAvailable ? "onCanBeBought" : "onCannotBeBought", SendMessageOptions.DontRequireReceiver);
	}
}
