/*
 * Carries the text and picture names a mission stripe displays, with its MissionVO and finished
 * flag; each setter returns the same instance so calls can be chained.
 */
using UnityEngine;

public class MissionInfos {
	/// <summary>
	/// MissionItemDescription reads these public fields by name through reflection, so renaming one
	/// breaks that lookup.
	/// </summary>
	public string pic;
	public string description;
	public string title;
	public string advancement;
	public string reward;
	public string skipFor;
	public MissionVO mission;
	public bool finished;

	public MissionInfos(MissionVO mission) {
		this.mission = mission;
		if(mission is AchievementVO) {
			this.title = ((AchievementVO) mission).title;
		}
	}

	
	public MissionInfos Pic (string val) {
		pic = val;
		return this;
	}

	public MissionInfos Description (string val) {
		description = val;
		return this;
	}

	public MissionInfos Title (string val) {
		title = val;
		return this;
	}

	public MissionInfos Advancement (string val) {
		advancement = val;
		return this;
	}

	public MissionInfos Reward (string val) {
		reward = val;
		return this;
	}

	public MissionInfos SkipFor (string val) {
		skipFor = val;
		return this;
	}

}
