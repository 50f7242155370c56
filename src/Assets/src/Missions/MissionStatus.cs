/// <summary>
/// Mission states; a new MissionVO starts ready without a key, locked with one.
/// </summary>
public enum MissionStatus {
	noMission,
	finishedThisRun,
	achievement,
	ready,
	chosen,
	finished,
	disabled,
	locked
}
