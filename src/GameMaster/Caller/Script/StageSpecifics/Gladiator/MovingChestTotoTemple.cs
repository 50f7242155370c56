/*
 * Drives a treasure chest that wanders over a graph of chest nodes and then bursts into coins near
 * the end of a game. Awake parents the object under a new container, so movement tweens act on the
 * container and sprite tweens on the child chest sprite. The first goat pickup starts a loop in
 * which the chest picks a neighbour, shakes, tweens there and picks again on completion.
 * GameNearEnd stops the loop and starts scream and shake events, and chestHitChestHit shrinks the
 * chest while emitting waves. After that the chest swaps to a gold sprite, throbs, sprays coins
 * until its budget is spent, shrinks away and deactivates itself.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;

public class MovingChestTotoTemple : MonoBehaviour {

	private Vector3 chestPos;
	private Puppet pup;
	private Transform chestObj;
	private tk2dSprite spr;
	ShakerPuppet shaker;

	int moneyBurstTimer;
	int totalMoneyToBurst;
	/// <summary>
	/// Half-width of the square around the chest where coins appear.
	/// </summary>
	int chestSpan;
	GameObject currentChestNode;
	GameObject previousChestNode;
	GameObject chestContainer;

	/// <summary>
	/// Number of updates between coins; at 1, cashBursting emits a coin on every update.
	/// </summary>
	int spaceSpawnEggTime;
	int waveRot;

	/// <summary>
	/// Set until the first move so that move skips restoring the previous node.
	/// </summary>
	bool firstTimeMove;




	void Awake(){
		pup = GetComponent<Puppet> ();
		chestContainer = new GameObject ();
		chestContainer.transform.position = transform.position;
		transform.parent = chestContainer.transform;
		spaceSpawnEggTime = 1;
		firstTimeMove = true;
		shaker = GetComponent<ShakerPuppet> ();
		chestObj = transform.FindChild ("TheActualChestSpr");
		spr = chestObj.transform.GetComponent<tk2dSprite>();
		// Coin budget grows with player count: 4 players give 35 + 40 = 75.
		totalMoneyToBurst = 35 + 10 * PlayerManager.PlayingPlayers.Length;
		chestSpan = 12;
		waveRot = 1;
		if(Random.value < 0.5f){
			waveRot*=-1;
		}
	}

	void Start () {
		if (FPI.sessionStats.currentMode == "Collector" || FPI.sessionStats.currentMode == "Assassin Goat" 
		    || FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat" ) {
			deactivateEverything ();
			return;
		}
		pup.Listen ("GoatCarrierChanged", onGoatTook);
		pup.Listen ("GameNearEnd", chestNeedToBurst);
		pup.Listen ("chestHitChestHit", chestHitByGod);
		// The start node is used as both current and previous, so the first pick can go to any of
		// its neighbours.
		currentChestNode = previousChestNode = GameObject.Find ("chestNodes/chestNode15");

	}

	void onGoatTook(){
		aquireTargetToGo ();
		// Only the first goat carrier change matters; after that the move loop keeps itself going
		// through tween completions.
		pup.CancelListen ("GoatCarrierChanged", onGoatTook);
	}


	void chestNeedToBurst(){
		// Both pre-move waits use the tag beforeChestMove, so this cancels either one that is
		// pending. Killing the movement tween stops its completion from choosing another target.
		pup.CancelWaitToDo ("beforeChestMove");
		if(pup.GetTween("movingChest") != null)pup.GetTween ("movingChest").Kill();
		GameMaster.caller.Call ("chestEventHasStarted");
		pup.WaitToDo (godScream, 60);
	}

	void godScream(){
		int delay = 80;
		shaker.stopShake ();
		GameMaster.caller.Call ("generateWaves");
		// The camera shock length is three times the delay, 240. chestEventShakeOver fires after
		// 80 + 55 = 135.
		GameMaster.camShaker.shock (delay * 3, 10, 8f, 7, 0.5f);
		pup.WaitToDo (chestEventShakeOver, delay + 55);
	}

	void chestEventShakeOver(){
		GameMaster.caller.Call ("chestEventShakeOver");
	}

	void chestHitByGod(){
		shaker.shock (81, 12f, 12f, 12, 0.8f);
		// When the shrink finishes, waitALittleBeforeChestBurst stops the waves that
		// generateChestWave started on the next line.
		pup.Tween (spr, 1.35f, new TweenParms ().Prop ("scale", new Vector3 (0.6f, 0.6f, 1f)).Prop ("color", new Color (0.75f, 0.75f, 0.75f)).Ease (EaseType.EaseInSine).OnComplete (waitALittleBeforeChestBurst), "scalingChest");
		generateChestWave();
	}

	void generateChestWave(){
		GameObject aWave = Pooled.instantiate ("Toto_chest_scream_wave");
		aWave.transform.parent = transform;
		tk2dSprite sprWave = aWave.GetComponent<tk2dSprite> ();
		Puppet pupWave = aWave.GetComponent<Puppet> ();
		sprWave.color = new Color (1f, 1f, 1f, 1f);
		sprWave.scale = new Vector3 (0.01f, 0.01f, 1);
		aWave.transform.position = transform.position + new Vector3 (0, -12, 0.01f);
		aWave.GetComponent<Puppet>().Tween (sprWave, 0.8f, new TweenParms ().Prop ("scale", Vector3.one).Prop ("color", new Color (1f, 1f, 1f, 0f)).Ease (EaseType.EaseOutCubic).OnComplete(() => { aWave.GetComponent<Pooled>().pool();}), "thatWaveNo" + aWave.GetInstanceID());
		// A copy is captured so each wave keeps its own direction after waveRot is flipped below,
		// and consecutive waves alternate spin.
		int waveRotten = waveRot;
		pupWave.SetUpdate (() => {aWaveUpdate (aWave, waveRotten);}, "waveUpd");
		waveRot*=-1;
		// The method reschedules itself every 9 under chestWaves, and that loop runs until
		// waitALittleBeforeChestBurst cancels the tag.
		pup.WaitToDo (generateChestWave, 9, "chestWaves");
	}


	void aWaveUpdate(GameObject theWave, float randRot){
		// This reads the z component of the rotation quaternion, not an angle in degrees, and adds
		// ±0.5 to it to give this update's turn in degrees.
		float wavRot = theWave.transform.localRotation.z;
		float speedWave = 0.5f;
		if (randRot < 0.5f) {
			speedWave *=-1;
		}
		wavRot += speedWave;
		theWave.transform.Rotate (0f, 0f, wavRot);
	}

	void aquireTargetToGo(){
		// This is the node's own list, edited in place. The previous node is removed so it cannot
		// be chosen, then added back at the end. Each node needs at least one neighbour besides
		// the one just left.
		List< GameObject > connectedNodes = currentChestNode.GetComponent<ChestNode> ().setConnectedObjet;
		GameObject buffer = previousChestNode;
		connectedNodes.Remove (previousChestNode);
		int rand = Random.Range (0, connectedNodes.Count); 

		previousChestNode = currentChestNode;
		currentChestNode = connectedNodes [rand];
		pup.WaitToDo (()=>{shockBeforeMoving();}, 25, "beforeChestMove");
		// On the first move buffer is the start node itself, so adding it back would put the node
		// in its own neighbour list.
		if(!firstTimeMove){
			connectedNodes.Add ( buffer );
		} else {
			firstTimeMove = false;
		}
	}

	void shockBeforeMoving(){
		shaker.shock (25, 2, 2f, 12, 0.8f);
		pup.WaitToDo (()=>{chestMoveTo (currentChestNode);}, 25, "beforeChestMove");
	}

	void chestMoveTo(GameObject currentChestNode){
		float dist = Vector3.Distance (transform.position, currentChestNode.transform.position);
		// The duration scales with distance: 500 units take 10 seconds.
		float time = dist * 0.02f;
		float targX = currentChestNode.transform.position.x;
		float targY = currentChestNode.transform.position.y;
		// The cast applies before the multiply, so 10.8 seconds gives a shake of 10 * 60 + 10 =
		// 610.
		shaker.shock ((int)time * 60 + 10, 1, 1f, 12, 0.8f);
		// Only the container moves and it keeps the chest's current z. On completion the loop
		// picks the next node.
		pup.Tween (chestContainer.transform, time, new TweenParms ().Prop ("position", new Vector3 (targX, targY, transform.position.z)).Ease (EaseType.EaseInOutSine).OnComplete(aquireTargetToGo), "movingChest");
	}

	void cashBursting(){
		if (--moneyBurstTimer <= 0){
			AudioController.Play("loot_00");
			chestPos = transform.position;
			float absX = Random.Range ( chestPos.x - chestSpan, chestPos.x + chestSpan);
			float absY = Random.Range ( chestPos.y - chestSpan, chestPos.y + chestSpan);
			Vector3 thePos = new Vector3 ( absX, absY, 140 );
			spreadMoney (thePos);
			// The check comes after spreadMoney has decremented the budget, so a budget of 75
			// yields 76 coins: at 0 it continues, at -1 it stops.
			if (totalMoneyToBurst < 0 ){
				chestBurstOver ();
			} else{
				moneyBurstTimer = spaceSpawnEggTime;
			}
		}
	}

	void waitALittleBeforeChestBurst(){
		// on cancel le spawn des vagues.
		pup.CancelWaitToDo ("chestWaves");
		pup.WaitToDo (chestBurst, 60);
	}

	void chestBurst(){
		moneyBurstTimer = spaceSpawnEggTime;
		pup.SetUpdate(cashBursting, "cashBursting");

		// The chest switches to its gold sprite and is lowered to y -62 before the burst animation
		// starts.
		spr.SetSprite("chest_toto_temple_gold");
		Vector3 newChestPos = chestObj.transform.localPosition;
		newChestPos.y = -62;
		chestObj.transform.localPosition = newChestPos;
		// This starts an endless squash and stretch: each 0.066-second tween completes into the
		// other, all under scalingChest, until chestBurstOver tweens the same tag back to normal
		// scale.
		pup.Tween (spr, 0.066f, new TweenParms ().Prop ("scale", new Vector3 (0.72f, 1.4f, 1f)).Prop ("color", Color.black).Ease (EaseType.EaseOutQuad).OnComplete(chestContract), "scalingChest");
	}

	void chestExpand(){
		pup.Tween (spr, 0.066f, new TweenParms ().Prop ("scale", new Vector3 (0.72f, 1.4f, 1f)).Prop ("color", Color.black).Ease (EaseType.EaseOutQuad).OnComplete(chestContract), "scalingChest");
	}

	void chestContract(){
		pup.Tween (spr, 0.066f, new TweenParms ().Prop ("scale", new Vector3 (1.7f, 0.8f, 1f)).Prop ("color", new Color (0.7f, 0.7f, 0.7f)).Ease (EaseType.EaseOutQuad).OnComplete(chestExpand), "scalingChest");
	}

	void chestBurstOver(){
		pup.CancelUpdate ("cashBursting");
		pup.Tween (spr, 0.4f, new TweenParms ().Prop ("scale", new Vector3 (1f, 1f, 1f)).Prop ("color", Color.black).Ease (EaseType.EaseOutBack, 3f).OnComplete(chestBurstOverForReal), "scalingChest");
	}

	void chestBurstOverForReal(){
		shaker.stopShake ();
		GameMaster.caller.CancelListen("GameNearEnd", chestNeedToBurst);
		pup.Tween (spr, 0.25f, new TweenParms ().Prop ("scale", Vector3.zero).Ease (EaseType.EaseInBack, 3.8f).Delay(0.25f).OnComplete(deactivateEverything), "scalingChest");
	}

	void deactivateEverything(){
		gameObject.SetActive (false);
	}
		

	void spreadMoney(Vector3 thePosition) {
		// Mathf.Cos and Sin read this as radians, so the sum gives a random direction. The speed
		// is drawn from 300 to 800.
		float thisRotation = Random.value * 200f;
		float TAU = 0.967f;
		float POWER = 300;

		GameObject tmp = Pooled.instantiate("Coin");
		Vector3 vel = thePosition;
		tmp.transform.position = vel;
		thisRotation += Random.Range (40, 15); 
		float randomness = Random.Range (POWER, POWER + 500); // intensité de l'explosion.
		
		float _velx = Mathf.Cos(thisRotation) * randomness;
		float _vely = Mathf.Sin(thisRotation) * randomness;
		
		// The damping value varies by ±0.01 around 0.967.
		float _tau = TAU + Random.Range (-0.010f, 0.010f);
		
		tmp.GetComponent<tk2dSprite>().color = Color.black;
		tmp.GetComponent<PointsOrb>().spawn(_velx, _vely, _tau, 1, null, false, false, false, false, false);
		totalMoneyToBurst -= 1;
	}
}
