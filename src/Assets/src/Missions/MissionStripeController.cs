using UnityEngine;

// on a mission stripe: its MissionItem_button skips the shown mission for a new one
public class MissionStripeController : MonoBehaviour {
	MissionStripe stripe;

	void Awake () {
		stripe = GetComponent<MissionStripe>();
		foreach(MissionItem_button button in GetComponentsInChildren<MissionItem_button>()) {
			button.init(this);
		}
	}

	public void buy () {
		if(stripe.slot == null || !MissionMaster.newMissionsAvailable) {
			return;
		}
		stripe.slot.releaseLastMission();
		MissionMaster.giveNewMissionToSlot(stripe.slot);
		MissionMaster.save();
		stripe.showNewMission();
	}
}
