using UnityEngine;

//the debrief gauge that fills with the points of the matches; when full, a random cameo unlocks
public class NextCameoUnlockGauge : MonoBehaviour {

	public static NextCameoUnlockGauge inst;
	public int pointsToUnlock = 50000;
	//the gauge has just unlocked a cameo: the winner waits for its page to close
	[System.NonSerialized]
	public bool fromMe;
	int counted;	//points of this debrief already in
	Meter meter;

	void Awake()
	{
		inst = this;
		meter = GetComponentInChildren<Meter>();
		Master.caller.Listen("undoColumns", onNewDebrief);
	}

	void onNewDebrief()
	{
		counted = 0;
	}

	//the points counted so far at this debrief
	public void update(int points)
	{
		add(points - counted);
		counted = points;
	}

	public void add(int points)
	{
		ProgressionStats stats = Master.stats.progressionStats;
		stats.progressToUnlockCameo += points;
		if(stats.progressToUnlockCameo >= pointsToUnlock && CameoCollection.inst.hasRandomCameoToUnlock())
		{
			stats.progressToUnlockCameo -= pointsToUnlock;
			fromMe = true;
			FPI.instance.showUnlockRandomCameo(CameoCollection.inst.unlockRandomCameo().sysName);
		}
		meter.update(Mathf.Min(1, (float)stats.progressToUnlockCameo / pointsToUnlock));
	}

	public void hide(bool instant)
	{
		fromMe = false;
		GetComponent<Page>().hide(instant);
	}
}
