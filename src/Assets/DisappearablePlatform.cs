/*
 * Hides the renderer on "hideObstacles" and shows it again on "hideObstaclesEnd". Only the
 * renderer changes. Both listeners are removed in OnDestroy.
 */
using UnityEngine;

public class DisappearablePlatform : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		GameMaster.caller.Listen("hideObstacles", onDisappear);
		GameMaster.caller.Listen("hideObstaclesEnd", onAppear);
	}
	
	void OnDestroy(){
		GameMaster.caller.CancelListen("hideObstacles", onDisappear);
		GameMaster.caller.CancelListen("hideObstaclesEnd", onAppear);
	}
	
	void onAppear(){
		renderer.enabled = true;
	}
	
	void onDisappear(){
		renderer.enabled = false;
	}
}
