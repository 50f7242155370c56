/*
 * Runs a breakable block that reacts to hits. Awake picks a random hard-pattern number in one
 * shared static and sets a shared budget of pre-weakening steps from the game mode. Start uses
 * those to decide whether this block is hard and how many hits it takes, then waits for the "go"
 * event. After "go", each touch adds hits, bumps the block and swaps its cracked sprite until the
 * hit count reaches the limit. The block then drops a coin if it has one, detaches from its node
 * and deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Holoville.HOTween;

public class DestroyableBlock : DashReacter {
	
	/// <summary>
	/// Pattern numbers for which this block becomes the hard variant, compared in Start against
	/// chosenHardPattern.
	/// </summary>
	[SerializeField]
	public List<int> hardPatterns;
	
	/// <summary>
	/// Shared by all blocks and rerolled in every Awake, so Start compares against whatever value
	/// the last Awake left.
	/// </summary>
	public static int chosenHardPattern = 0;
	
	bool IMHard = false;
	
	int numHitsToDestroy = 2, currentHits;
	
	static int[] hitsToDestroyArray = {
	
		1, 3, 8
	};
	
	tk2dSprite spr;
	Puppet pup;
	
	int whichBlock = 0;
	
	/// <summary>
	/// Shared budget of pre-weakening steps. Each step any normal block takes in weakenBlock uses
	/// one, so the blocks that act first use it up.
	/// </summary>
	static int maxNumWeakenBlock;
	
	public int type;
	public bool containCoin;
	public bool containTarget;
	
	Vector3 origPlace;
	
	bool started;
	
	void Awake(){
	
		// Integer Range excludes the maximum, so the pattern is 1 to 15.
		chosenHardPattern = UnityEngine.Random.Range(1, 16);
		if(FPI.sessionStats.currentMode == "Collector"){
		
			if(PlayerManager.PlayingPlayers.Length == 1)
				maxNumWeakenBlock = 160;
			else
				maxNumWeakenBlock = 0;
		} else{
			
			if(FPI.sessionStats.showdown)
				maxNumWeakenBlock = 120;
			else
				maxNumWeakenBlock = 10;
		}
	}
	
	void Start () {
	
		spr = GetComponent<tk2dSprite>();
		pup = GetComponent<Puppet>();
		
		// The hit count is set here, overriding the field's starting 2: 3 for normal blocks and 9
		// for hard ones, and hard blocks occur only outside showdown.
		numHitsToDestroy = 3;
		if(FPI.sessionStats.showdown == false)
		if(hardPatterns.Contains(chosenHardPattern)){
		
			IMHard = true;
			name = "Destructible_strong2";
			numHitsToDestroy = 9;
		}
		reiterate();
		
		origPlace = transform.position;
		
		GameMaster.caller.Listen("go", onGo);
	}
	
	public override string touch(MainChar mChar, Vector3 normal){
	
		// Until "go" fires, a touch does nothing and returns an empty string.
		if(started == false)
		return "";
		
		if(mChar.superToto == false){
		
			showBlock(++currentHits, mChar);
		} else {
		
			// A superToto hit counts as three, so it breaks a fresh normal block at once.
			currentHits += 3;
			showBlock(currentHits, mChar);
		}
		particlesHit();
		// The block is pushed 10 units against the contact normal and 1 toward the camera, then
		// the tween brings it back to its starting position.
		transform.position += normal*-10 + new Vector3(0, 0, -1);
		
		pup.Tween(transform, 0.2f, new TweenParms().Prop("position", origPlace).Ease(EaseType.EaseOutBack), "bump");
		
		return "block";
	}
	
	void onGo(){
	
		started = true;
	}
	
	void reiterate(){
		
		// Queues two weakenBlock calls, each 2 or 3 time units away. An unhard block can therefore
		// already have up to two hits, and one more hit then reaches 3.
		gameObject.SetActive(true);
		
		pup.WaitToDo(weakenBlock, UnityEngine.Random.Range(2, 4));
		pup.WaitToDo(weakenBlock, UnityEngine.Random.Range(2, 4));
		currentHits = 0;
	}
	
	void weakenBlock(){
		
		// A step is skipped when the shared budget is empty or the block is hard, but the sprite
		// is still refreshed.
		if(maxNumWeakenBlock > 0)
		if(IMHard == false){
		
			currentHits++;
			if(currentHits >= 1)
				maxNumWeakenBlock--;
		}
		setSprite();
	}
	
	void setSprite(){
		
		// The sprite variant 1 to 4 is rerolled on every refresh.
		whichBlock = UnityEngine.Random.Range(1, 5);
		string mod = "";
		// For a normal block the sprite stage is hits + 1, so 2 hits shows stage _3.
		int indexy = currentHits+1;
		if(containCoin)
			mod = "_coin";
		else if(containTarget)
			mod = "_target";
			
		if(IMHard){
		
			// Hard blocks change sprite only at 0, 3 and 6 hits, showing stages 1, 2 and 3. For
			// example, (6+3)/3 = 3.
			indexy = (currentHits+3) / 3;
			if(currentHits == 0 || currentHits == 3 || currentHits == 6)
				spr.SetSprite("mine_destroyable_block_hard_v" + whichBlock + "_" + indexy + mod);
		} else{
		
			spr.SetSprite("mine_destroyable_block_v" + whichBlock + "_" + indexy + mod);
		}
	}
	
	void showBlock(int currentHits, MainChar mChar){
	
		if(currentHits >= numHitsToDestroy){
		
			// Rerolled here because particlesDestroy uses whichBlock to pick the debris set.
			whichBlock = UnityEngine.Random.Range(1, 5);
			getDestroyed(mChar);
			particlesDestroy();
		} else {
		
			AudioController.Play("block_crack");
			setSprite();
		}
	}
	
	void getDestroyed(MainChar mChar){
	
		if(containCoin || containTarget){
			
			GameObject tempOrb = Pooled.instantiate("Coin");
			Vector3 newPos = transform.position;
			newPos.z -= 0.01f;
			tempOrb.transform.position = newPos;
			
			int val;
			// The coin is worth 1 in Collector mode and 2 elsewhere, and it is credited to the
			// original character when the hitter is a clone.
			if(FPI.sessionStats.currentMode == "Collector"){
				val = 1;
			} else{
				val = 2;
			}
			
			if(mChar.isCloneOf != null){
				mChar = mChar.isCloneOf;
			}
			
			tempOrb.GetComponent<PointsOrb>().spawn(0,0,0, val, mChar, false, false, false, false, false);
			
			tempOrb.GetComponent<PointsOrb>().directPts = true;
		}
	
		if(myNode){
		
			myNode.removeBlock();
			myNode = null;
		}
		
		// Any node link is dropped first, then the character's block reference is cleared and
		// child platformers are released before the object is deactivated.
		mChar.removeMyBlock();
		
		removeChildPlatformers();
		
		AudioController.Play("block_break");
		gameObject.SetActive(false);
		AIPathNode.checkLinksToCheck2();
	}
	
	void particlesHit(){
	
		int indexy = 0;
		// Hard blocks use the upper four entries, so each particle array needs eight prefabs.
		if(IMHard)
			indexy = 4;
		Pooled.instantiate(chipParticles[UnityEngine.Random.Range(0, 4) + indexy]).GetComponent<NormalParticleExplosion>().explode(transform, new Vector3(0,0,-10));
	}
	
	void particlesDestroy(){
		
		int indexy = 0;
		if(IMHard)
			indexy = 4;
		Pooled.instantiate(explodeParticles[whichBlock -1 + indexy]).GetComponent<NormalParticleExplosion>().explode(transform, new Vector3(0,0,-10));
	}
	
	public GameObject[] explodeParticles, chipParticles;
	
	/// <summary>
	/// When the object is destroyed outright, it destroys its node rather than only detaching from
	/// it.
	/// </summary>
	void OnDestroy(){
	
		if(myNode != null){
			myNode.destroyMe();
			myNode = null;
		}
	}
}
