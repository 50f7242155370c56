/*
 * Removes its object at Start when the session mode matches a set flag. The classic flag covers
 * "Goat Chase" and "Team Goat", the collector flag covers "Collector", and the explosive flag
 * covers both explosive modes.
 */
using UnityEngine;

public class DeleteMeIfInMode : MonoBehaviour {
	public bool DeleteMeIfInClassicOrTeamMode;
	public bool DeleteMeIfInCollectorMode;
	public bool DeleteMeIfInExplosiveGoatMode;

	// Use this for initialization
	void Start () {

		// Each flag is checked on its own, so one object can be removed in several modes.
		if(FPI.sessionStats.currentMode == "Goat Chase" || FPI.sessionStats.currentMode == "Team Goat") {
			if(DeleteMeIfInClassicOrTeamMode) {
			    Destroy (gameObject);
			}
		}
		if(FPI.sessionStats.currentMode == "Collector") {
			if(DeleteMeIfInCollectorMode) {
			     Destroy(gameObject);
			}
		}
		if(FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat") {
			if(DeleteMeIfInExplosiveGoatMode) {
			    Destroy (gameObject);
			}
		}
	}
}
