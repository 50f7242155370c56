/// <summary>
/// Registers itself with MissionMaster when built. simpleUpdate does nothing during a reset or once
/// the status has left achievement; otherwise it marks the achievement finished and Calls
/// "accomplishedAchievement" when checkMission passes, else Calls "updateAchievement", both with
/// the title.
/// </summary>
public class AchievementSlot : MissionSlot {

	public AchievementSlot (AchievementVO achievement) {
		mission = achievement;
		MissionMaster.registerAchievement(this);
	}

	// MissionMaster sets the advancement itself (incrementMission, testMissionWithValue, reset)
	public override void simpleUpdate () {
		if(MissionMaster.resetting || mission.missionStatus != MissionStatus.achievement) {
			return;
		}
		string title = ((AchievementVO) mission).title;
		if(MissionMaster.checkMission(this)) {
			mission.missionStatus = MissionStatus.finished;
			MissionMaster.caller.Call("accomplishedAchievement", title);
		} else {
			MissionMaster.caller.Call("updateAchievement", title);
		}
	}
}
