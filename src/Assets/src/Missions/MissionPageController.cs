/*
 * Drives a mission page's continue button in two steps. After all highlights step 1 is set and
 * Confirm hides finished missions, after which new missions are drawn and shown; once they appear
 * step 2 is set and Confirm hides the page, whose debrief version then asks FPI for the next
 * debrief screen.
 */
using UnityEngine;

public class MissionPageController : MonoBehaviour {

	MissionPage page;
	bool canGoOn;
	/// <summary>
	/// 1 means hide finished missions next, 2 means close the page.
	/// </summary>
	int step;
	bool alreadyDidIt;
	Page showInfinite;
	Page showBoss;
	internal bool achievement;


	void Awake () {
		
		page = GetComponent<MissionPage>();
		
		Master.caller.Listen("checkIfMissionsAreDone", onMissionDoneCheck);
		achievement = page.achievementPage;
	}
	
	void onMissionDoneCheck () {
		missionDoneCheck ();
	}

	bool missionDoneCheck () {
		if(gameObject.activeInHierarchy) {
			int count = MissionMaster.getCompletedMissionCount();
		}
		return false;
	}
	
	void onAllHighlighted () {
		UI.getPage("missionContinueButton").show (false, false);
		step = 1;
		canGoOn = true;
	}
	
	void onShowCompleteFinished () {
		UI.getPage("missionContinueButton").show (false, false);
		step = 2;
		canGoOn = true;
	}	
	
	void onHideCompleteFinished () {
		// On false, new missions are drawn and the page animates them in; on true the flow waits
		// for goOnWithContinue.
		if(!missionDoneCheck ()) {
			MissionMaster.getNewMissions();
			page.renewMissions ();
		} else {
			Master.caller.Listen("goOnWithContinue", onGoOn);
		}
	}

	void onGoOn () {
		UI.getPage("missionContinueButton").show (false, false);
		step = 2;
		canGoOn = true;
	}	
	
	void onShow () {
		MissionMaster.caller.Call("updateTotalFinishedOnShow");
		canGoOn = false;
	}	
	
	public void Confirm () {
		
		// Presses are ignored until a phase has finished and set canGoOn; each step clears it
		// again.
		if(canGoOn) {
			if(step == 1) {
				goOn ();
			} else  {
				goOn2 ();
			}
		}
	}
	
	void goOn2 () {
		canGoOn = false;
		page.hide (false);
		UI.getPage("missionContinueButton").hide (false);
	}
	
	void onHide () {
		if(page.isDebrief) {
			PuppetMaster.WaitToDo(FPI.instance.decideNextDebriefScreen, 20);
		}
	}
	
	internal void goOn () {
		canGoOn = false;
		page.hideCompleted ();
		UI.getPage("missionContinueButton").hide (false);
	}
}
