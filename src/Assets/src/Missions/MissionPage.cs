/*
 * Binds the mission stripes under this page to the mission slots in top-to-bottom order, then
 * drives the debrief sequence on them. init waits for the mission master to be ready and then
 * hands each slot to a stripe. show refreshes every stripe and, on a debrief, schedules
 * highlighting. Highlighting runs one stripe at a time through each stripe's nextMove callback and
 * can lead to renewing missions. Each sequence ends in a message sent to this object, and
 * hideCompleted and renewMissions spread their stripe work over growing delays.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionPage : Page {

	MissionStripe[] stripes;
	public bool isDebrief;
	public bool isShop;
	List<MissionStripe> missionsToHighlight;
	[SerializeField] int initialDelayShow = 1;
	[SerializeField] int initialDelayHide = 0;
	[SerializeField] int delayShow = 45;
	[SerializeField] int delayHide = 20;
	public bool missionsWereHidden;
	public bool achievementPage;

	public override void init () {

		// While the mission master is not ready, init subscribes itself to the Initialized event
		// and returns without binding.
		if(!MissionMaster.initialized) {
			MissionMaster.caller.Listen("Initialized", init);
			return;
		}

		MissionMaster.caller.CancelListen("Initialized", init);

		
		bool isDisabledBefore = gameObject.activeSelf;
		
		if(!isDisabledBefore) {
			gameObject.SetActive(true);
		}
		
		bool isInHierarchy = gameObject.activeInHierarchy;
		
		Transform oldParent = transform.parent;
		
		// GetComponentsInChildren skips inactive objects, so the page is activated and, if a
		// parent still keeps it inactive, detached until the stripes are collected.
		if(!isInHierarchy) {
			transform.parent = null;
		}		

		stripes = GetComponentsInChildren<MissionStripe>();

		if(stripes.Length == MissionMaster.slots.Length) {

			// Sorting puts the highest world y first, so stripes[0] gets slots[0] at the top.
			System.Array.Sort(stripes, compare);

			MissionMaster.startStatic();

			if(!achievementPage) {
				int a = MissionMaster.slots.Length;
				while(a-- > 0) {
					stripes[a].receiveMissionSlot(MissionMaster.slots[a]);
				}
			}
			
			
			if(!isDisabledBefore) {
				gameObject.SetActive(false);
			}
			
			if(!isInHierarchy) {
				transform.parent = oldParent;
			}		
			
		} else {
			Debug.LogWarning("Number of Mission stripes in the page '"+name+"' and number of mission slots must be the same");
		}
		
		base.init ();
	}

	protected int compare (MissionStripe x, MissionStripe y) {
		return y.transform.position.y.CompareTo(x.transform.position.y);
	}
	
	public override void show (bool instant = false, bool overrideGroup = false) {
		if(!shown) {
			base.show (instant, overrideGroup);
			instantUpdate ();
			
			// On a debrief with progress unlocked, highlighting starts after a wait of 30.
			if(isDebrief && !MissionMaster.progressLocked) {
				PuppetMaster.WaitToDo(highlightCompleted, 30);
			}
		}
	}

	public void highlightCompleted () {
		missionsToHighlight = new List<MissionStripe>();
		
		foreach(MissionStripe stripe in stripes) {
			if(stripe.willHighlight ()) {
				missionsToHighlight.Add (stripe);
			}
		}

		if(missionsToHighlight.Count > 0) {
			highlightNext ();
		} else if(MissionMaster.newMissionsAvailable) {
			MissionMaster.getNewMissions ();
			renewMissions ();
		} else {
			allHighlighted();
		}
	}

	public void allHighlighted () {
		gameObject.SendMessage("onAllHighlighted", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The list must not be empty here; each highlighted stripe starts the next one through
	/// nextMove, and the last calls allHighlighted.
	/// </summary>
	public void highlightNext () {
		MissionStripe stripe = missionsToHighlight[0];
		stripe.highlightOnCleared();
		missionsToHighlight.RemoveAt(0);
		if(missionsToHighlight.Count > 0) {
			stripe.nextMove = highlightNext;
		} else {
			stripe.nextMove = allHighlighted;
		}
	}
	
	public void hideCompleted () {
		int delay = initialDelayHide;
		foreach(MissionStripe stripe in stripes) {
			if(stripe.willHideMission ()) {
				PuppetMaster.WaitToDo(stripe.hideMission, delay);
				delay += delayHide;
			}
		}
		// With the defaults of 0 and 20 and three stripes to hide, they hide at 0, 20 and 40, and
		// the finish message comes at 60; with none to hide, delay stays 0 and the page hides at
		// once.
		if(delay > 1) {
			PuppetMaster.WaitToDo(hideCompleteFinished, delay);
		} else {
			hide (false);
		}
	}
	
	void hideCompleteFinished () {
		gameObject.SendMessage("onHideCompleteFinished", SendMessageOptions.DontRequireReceiver);
	}

	public void renewMissions () {
		int delay = initialDelayShow;
		foreach(MissionStripe stripe in stripes) {
			if(stripe.willShowNewMission ()) {
				PuppetMaster.WaitToDo(stripe.showNewMission, delay);
				delay += delayShow;
			}
		}
		// initialDelayShow defaults to 1, so with no new mission delay stays 1, fails this test
		// and the page hides.
		if(delay > 1) {
			PuppetMaster.WaitToDo(showCompleteFinished, delay);
		} else {
			hide (false);
		}
	}

	void showCompleteFinished () {
		gameObject.SendMessage("onShowCompleteFinished", SendMessageOptions.DontRequireReceiver);
	}

	public void instantUpdate () {
		foreach(MissionStripe stripe in stripes) {
			stripe.update (true, isDebrief);
		}
	}

	internal void hideMissions() {
		// The flag records which forced visibility was applied last.
		missionsWereHidden = true;
		foreach(MissionStripe stripe in stripes) {
			stripe.forceInvisible();
		}
	}

	internal void showMissions() {
		missionsWereHidden = false;
		foreach(MissionStripe stripe in stripes) {
			stripe.forceVisible();
		}
	}
}
