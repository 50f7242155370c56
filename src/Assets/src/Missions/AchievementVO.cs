/// <summary>
/// An "achievement" mission whose id is its title; constructing one registers it and makes its own
/// AchievementSlot.
/// </summary>
public class AchievementVO : MissionVO {
	public string title;

	public AchievementVO (string title, string description, string trigger, string icon, int goal) : base("achievement", trigger, 0, string.Empty, goal, 0) {
		this.title = title;
		id = title;
		missionStatus = MissionStatus.achievement;
		MissionMaster.registerAchievementVO(this);
		new AchievementSlot(this);
	}
}
