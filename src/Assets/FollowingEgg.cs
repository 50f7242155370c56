/*
 * Runs a gem egg from its hatch at a dispenser to its payout. init2 grows it through chained
 * tweens: eggNormalSize, then canCol, which makes it collectible and lets its pulse listen. While
 * the egg waits, its rank rises each time another egg broadcasts "eggTouched", and it resets on
 * "eggDispensed" or on a change of goat carrier. A collision from the goat carrier runs a scale
 * tween and then touched. touched chains the egg behind the carrier, hides it, broadcasts, shakes
 * the camera and scatters coins by rank. On "nestTouched", hatch staggers hatch2, which asks the
 * dispenser for a new egg and pools this one.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class FollowingEgg : BasicSimpleEntity, IPoolable {
	
	private Pooled pool;
	public EggDispenser myDispenser;
	
	private int myOrder;
	
	private Transform toFol;
	
	private float wantedDist = 100f;
	
	MainChar myMaster;
	
	float sinePhase = 0;
	
	tk2dSprite spr;
	
	GameObject myPulse;
	
	/// <summary>
	/// myRank counts the other eggs collected while this one waited. It picks the sprite, scale,
	/// particles and coin payout.
	/// </summary>
	int myRank = 0, myPlayerNow = -100;
	
	bool gemCollected;
	
	/// <summary>
	/// The instance ID is added to tween names so that each egg's tweens have their own ids.
	/// </summary>
	int inst;
	
	static Action df;
	
	public override void init()
	{
		pool = GetComponent<Pooled>();
		spr = GetComponent<tk2dSprite>();
		inst = GetInstanceID();
		base.init ();
	}
	
	void onGoatCarrierChanged()
	{
		spr.color = Color.white;
		pup.Tween(spr, 0.22f, new TweenParms().Prop("color", Color.black), "gemFlash" + inst);
		// Sprite names combine the carrier's colour and the rank, so a carrier change recolours
		// the gem and then resets the rank.
		spr.SetSprite("gem" + MainChar.theOneWithTheGoat.myInfo.color + "_00" + myRank);
		myPlayerNow = MainChar.theOneWithTheGoat.myInfo.color;
		resetRank();
	}
	
	public override void update(){
	}
	
	void updateSine(){
	
		Vector3 newPos = transform.position;
		newPos.y += Mathf.Cos(sinePhase)*0.3f;
		sinePhase += 0.03f;
		myTrans.position = newPos;
	}

	internal void init2 ()
	{
		myRank = 0;
		
		renderer.enabled = true;
		GameMaster.caller.Listen("GoatCarrierChanged0", onGoatCarrierChanged);
		
		collider.enabled = false;
			
		// The egg starts at zero scale. After 0.5 s it grows to 1.8, then settles at 1, and only
		// then does canCol turn on the collider.
		transform.localScale = default(Vector3);
		
		GameMaster.caller.Listen("eggTouched", onEggTouched);
		GameMaster.caller.Listen("eggDispensed", resetRank);
		
		spr.color = Color.white;
		
		onGoatCarrierChanged();
		
		pup.Tween(spr, 0.2f, new TweenParms().Prop("color", Color.black).Delay(0.6f).Ease(EaseType.EaseInCubic), "flashWhite" + inst);
		
		myDispenser.myIder.appear();
		// The identifier stays not ready until canCol.
		myDispenser.myIder.ready = false;
		pup.Tween(transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.8f, 1.8f, 1)).Ease(EaseType.EaseInQuart).Delay(0.5f).OnComplete(eggNormalSize), "grow" + inst);
		sinePhase = UnityEngine.Random.Range(0, 1);
		pup.SetUpdate(updateSine, "mainUpdate");
		transform.parent = myDispenser.transform;
		gemCollected = false;
		
		myPulse = Pooled.instantiate("hatchingEggPulse");
		Vector3 newPos = myTrans.position;
		newPos.z += 0.1f;
		myPulse.transform.position = newPos;
		myPulse.GetComponent<FollowingEffect>().init2(myTrans, 1f);
	}
	
	void onEggTouched()
	{
		// Every egg still listening ranks up when another egg is collected. The collecting egg
		// stops listening before it broadcasts.
		myRank++;
		if(collider.enabled){
		
			// Scale is 1 + 0.5·rank, so rank 2 gives 2.0. It is applied only while the egg is
			// collectible.
			pup.Tween(transform, 0.15f, new TweenParms().Prop("localScale", new Vector3(1f+myRank*0.5f, 1f+myRank*0.5f, 1+myRank*0.5f)).Ease(EaseType.EaseOutBack, 12.5f), "gemScale" + inst);
			pup.Tween(spr, 0.15f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInCubic).OnComplete(swapGemSize), "gemFlash" + inst);
		}
	}
	void swapGemSize()
	{
		spr.SetSprite("gem" + MainChar.theOneWithTheGoat.myInfo.color + "_00" + myRank);
		pup.Tween(spr, 0.2f, new TweenParms().Prop("color", Color.black).Ease(EaseType.EaseOutCubic), "gemFlash" + inst);
	}
	
	void eggNormalSize()
	{
		spr.SetSprite("gem" + MainChar.theOneWithTheGoat.myInfo.color + "_00" + myRank);
		pup.Tween(transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseInCubic).OnComplete(canCol), "gemScale" + inst);
	}
	
	void canCol(){
	
		myDispenser.myIder.ready = true;
		
		gemCollected = false;
		
		myPulse.GetComponent<FollowingEggPulser>().addPulserListener();
		
		collider.enabled = true;
		
		transform.localScale = Vector3.one;
	}
	
	void touched(MainChar toucher){
		
		GameMaster.caller.CancelListen("GoatCarrierChanged0", onGoatCarrierChanged);
		
		// Clearing this lets the dispenser make a replacement in loseEgg.
		myDispenser.myEgg = null;
		
		collider.enabled = false;
		transform.parent = null;
		
		// Eggs form a chain. Each egg follows the carrier's previous egg, and the first follows
		// the goat at 140 or, in Explosive Goat mode, the carrier at 100.
		if(toucher.lastEggToFollow){
		
			toFol = toucher.lastEggToFollow.transform;
			
		} else {
		
			if(FPI.sessionStats.currentMode != "Explosive Goat"){
				toFol = FollowingGoat.instance.transform;
				wantedDist = 140;
			} else {
			
				toFol = toucher.transform;
				wantedDist = 100;
			}
		}
		
		toucher.lastEggToFollow = this;
		
		// Takes the carrier's next order number, which later staggers hatching.
		myOrder = toucher.allOrder++;
	
		
		// Clears the mainUpdate slot, stopping the sine bob.
		pup.SetUpdate(null, "mainUpdate", 2);
		
		if(FPI.sessionStats.currentMode != "Explosive Goat")
		GameMaster.caller.Listen("nestTouched", hatch);
		
		renderer.enabled = false;
		
		myDispenser.eggTaken();
		toucher.addEgg();
		
		myMaster = toucher;
		
		myPulse.GetComponent<FollowingEggPulser>().pulsePool();
		
		// Both listeners are cancelled before the broadcast so that only the other eggs rank up.
		GameMaster.caller.CancelListen("eggTouched", onEggTouched);
		GameMaster.caller.CancelListen("eggDispensed", resetRank);
		
		GameMaster.caller.Call("eggTouched");
		
		// Shake strength grows by 5 per rank: rank 2 gives 14.
		GameMaster.camShaker.shock(25, 4+myRank*5, 4+myRank*5, 8, 0.5f);
		
		GameObject goatPop = Pooled.instantiate("particles/gem/gem" + MainChar.theOneWithTheGoat.myInfo.color + "_particles_00" + myRank);
		Transform parpa = transform;
		parpa.localScale = Vector3.one;
		NormalParticleExplosion nPE = goatPop.GetComponent<NormalParticleExplosion>();
		
		// Particle burst strength rises by 0.5 per rank and the vertical force falls by 0.5 per
		// rank.
		nPE.explosionStrengthMin += myRank*0.5f;
		nPE.explosionStrengthMax += myRank*0.5f;
		nPE.explosionYForce -= myRank*0.5f;
		nPE.explode(parpa, new Vector3(0, 0, -40));
		
		switch(myRank){
			
			// Payout by rank: rank 0 gives two level-1 coins, rank 1 gives 2+1+1, rank 2 gives two
			// 2s and five 1s, and rank 3 gives three 2s and five 1s.
			case 0:
				distribute(1, myMaster);
				distribute(1, myMaster);
				
			break;
			
			case 1:
				distribute(2, myMaster);
				
				distribute(1, myMaster);
				distribute(1, myMaster);
				
			break;
			
			case 2:
			{
			
				distribute(2, myMaster);
				distribute(2, myMaster);
				distribute(1, myMaster);
				distribute(1, myMaster);
				
				distribute(1, myMaster);
				distribute(1, myMaster);
				
				distribute(1, myMaster);
			}
			break;
			
			case 3:
			{
			
				distribute(2, myMaster);
				distribute(2, myMaster);
				distribute(2, myMaster);
				distribute(1, myMaster);
				
				distribute(1, myMaster);
				distribute(1, myMaster);
				
				distribute(1, myMaster);
				distribute(1, myMaster);
			}
			break;
			
			// Rank 4 and above pays 3+2+2 and fires "nestTouched" itself after 180 units.
			default:
			{
				
				distribute(3, myMaster);
				distribute(2, myMaster);
				
				distribute(2, myMaster);
				
				pup.WaitToDo(
				delegate {
					GameMaster.caller.Call("nestTouched");
				}, 180);
			}
			break;
		}
		
		// The egg is moved far away while it waits for hatch, because pooling happens only in
		// hatch2.
		transform.position = new Vector3(-10000, -10000, 0);
	}
	
	void resetRank()
	{
		myRank = 0;
		// The sprite and scale are reset only while the egg is still collectible.
		if(this.collider.enabled){
			spr.SetSprite("gem" + MainChar.theOneWithTheGoat.myInfo.color + "_00" + myRank);
			transform.localScale = Vector3.one;
		}
	}
	
	void hatch(){
	
		// Clears the carrier's chain head so the next egg collected starts a new chain.
		myMaster.lastEggToFollow = null;
		
		GameMaster.caller.CancelListen("nestTouched", hatch);
		// Tells the eggs still waiting to reset their ranks.
		GameMaster.caller.Call("eggDispensed");
		
		pup.SetUpdate(null, "mainUpdate");
		
		// Delay is myOrder·2 + 10/allOrder in integer division. With three eggs, orders 0, 1 and 2
		// wait 3, 5 and 7.
		pup.WaitToDo(hatch2, myOrder*2 + 10/myMaster.allOrder);
		pup.WaitToDo(
			delegate { 
				myMaster.allOrder = 0;
			}, 0);
	}
	
	void hatch2(){
	
		
		
		myDispenser.loseEgg();
		myDispenser = null;
		pool.pool();
	}
	
	protected virtual void collectibleCollision(CollisionInfo inf)
	{
		MainChar mChar = (MainChar) inf.toucher;
		if(mChar.hasTheGoat){
		
			// Collisions can repeat during the 0.16 s collect tween, so gemCollected ensures
			// touched is scheduled only once.
			if(gemCollected) return;
			gemCollected = true;
			
			
			AudioObject audy = AudioController.Play("env_targetimpact_000");
			if(audy != null){
			
				// Pitch rises by 0.06 for each egg the carrier already holds.
				audy.pitch = 0.9f + mChar.allOrder*0.06f;
			}
			
			float naSca = (1f+myRank*0.5f)*1.6f;
			pup.Tween(transform, 0.16f, new TweenParms().Prop("localScale", new Vector3(naSca, naSca, naSca)).Ease(EaseType.EaseInBack, 2.5f).OnComplete(delegate{touched(mChar);}), "gemCollect" + inst);
			pup.Tween(spr, 0.16f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInBack, 2.5f), "gemFlash" + inst);
		}
	}
	
	void distribute(int lvl, MainChar target){
	
		// Mathf.Cos and Mathf.Sin take radians, so this random angle is a direction in radians.
		float angle = UnityEngine.Random.value*200;
		
		float mult = 0.967f;
		// strength becomes 465, so speeds range from 465 to 1115.
		float strength = 600 - 150;
		
		GameObject temp = Pooled.instantiate("Coin");
		Vector3 newPos = transform.position;
		// Higher-level coins sit further toward the camera in z by their level.
		newPos.z += -20 - lvl;
		newPos.y += 20;
		temp.transform.position = newPos;
		
		angle += UnityEngine.Random.Range(45, 10);
		
		strength += 15;
		
		float velocity = UnityEngine.Random.Range(strength, strength+650);
		float pX = Mathf.Cos(angle)*velocity;
		float pY = Mathf.Sin(angle)*velocity;
		
		float f = mult + UnityEngine.Random.Range(-0.01f, 0.01f);
		temp.GetComponent<PointsOrb>().spawn(pX, pY, f, lvl, target, true, false, false, false, false);
		temp.GetComponent<PointsOrb>().directPts = true;
		
		// For keeping track of it
		temp.GetComponent<PointsOrb>().comesFromBat = true;
		// The coin's points are added to the target's stolenPointsBat total.
		target.stolenPointsBat += temp.GetComponent<PointsOrb>().pts;
	}

	public void similiInit ()
	{
		
	}
}
