/*
 * Runs a bouncing reward ball that takes kicks from characters and pays out on its last allowed
 * kick. Each accepted kick blocks further kicks, launches the ball, and swaps the Puppet update
 * from the floating bob to a slowing glide until the ball nearly stops. After the third kick,
 * popReward hands the kicker the reward named by init2 and returns the ball to its pool. A
 * "powerup" reward goes through GiveBonus, which weighs the kicker's advantage and stored team
 * luck to pick a power, then MakePower and popHat spawn and attach it.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;


using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using System;

public class PartyBall : CoinsDistributor, ICollidable,IPoolable
{

	
	private bool onCooldown;
	
	private tk2dSprite spr;
	private string myReward = "bigCoins";
	private float sinePhase;
	private bool justCollided;
	private bool isEnabled;
	private bool disabledKick;
	
	private Rigidbody rig;
	public override void Awake()
	{
		colIdentity = "ball";
		rig = rigidbody;
		spr = GetComponent<tk2dSprite>();
		pool = GetComponent<Pooled>();
		// Sets a starting spin; init2 sets the same spin again when the ball is reused.
		rig.angularVelocity = new Vector3(0,0,3);
		base.Awake();

	}

	/// <summary>
	/// Readies the ball for a fresh round: it takes three kicks again, accepts kicks at once, and
	/// stores the reward name that popReward compares against.
	/// </summary>
	public void init2(string myReward){
	
		this.myReward = myReward;
		rig.angularVelocity = new Vector3(0,0,3);
		numHits = 3;
		isEnabled = true;
	}

	public void init()
	{

	}
	public void similiInit()
	{

	}
	void Start()
	{

		init();
		isEnabled = true;
	}



	public void getKicked(MainChar mChar,Vector3 direction)
	{
		// isEnabled stays false from a kick until restart runs, so kicks arriving during that gap
		// are ignored.
		if(!isEnabled)
			return;
		
		myKicker = mChar;
		disabledKick = false;
		isEnabled = false;
		
		rig.velocity = direction*90;
		
		// Switches the per-tick update to updateKick, which hands back to the bobbing update once
		// speed drops below 1.
		pup.SetUpdate(updateKick);
		
		rig.angularVelocity = new Vector3(0,0,20);
		// With numHits at 3 the first two kicks re-enable the ball after a wait of 20, and the
		// third pays out.
		if((--numHits) <= 0)
		{
			popReward();
			
		}else
			pup.WaitToDo(restart,20,"restart");

	}
	MainChar myKicker;
	int numHits = 3;
	private Pooled pool;
	private string colIdentity;



	void popReward(){
		if(myReward == "bigCoins"){
			
			// Coin rewards spread the coins right away and add the matching points to the kicker
			// after a wait of 30.
			distribute(300,myKicker,false,false);
			pup.WaitToDo(()=>{myKicker.getPoints(300);},30);

		}else if(myReward == "midCoins"){	
			distribute(150,myKicker,false,false);
			pup.WaitToDo(()=>{myKicker.getPoints(150);},30);

		}else if(myReward == "smallCoins"){		
			distribute(50,myKicker,false,false);
			pup.WaitToDo(()=>{myKicker.getPoints(50);},30);
			
	
		}else if(myReward == "powerup"){
			GiveBonus(myKicker);
		}else if(myReward == "confettis"){
			
		}else if(myReward == "freeze"){
			// Freeze stuns the kicker for 120 and spawns an ice cube of 75 on them instead of
			// paying out.
			myKicker.heavyStunFor(120);
			myKicker.spawnIceCube(75);
			
		}
		// Every reward branch, including ones with no effect, ends with the ball going back to its
		// pool.
		destroyMe();
	}


	void destroyMe(){
		pool.pool();
	}

	public void GiveBonus(MainChar mainChar){
        GameMaster.helper.currentBonus = null;
		// The character's last power is removed from the candidates, so with a known lastPower 8
		// remain and the same power can't come twice in a row.
		var _numPowerups = new List<string>(new string[] { "ReverseMagnet", "Aura", "Bleeding", "SuperToto", "Magnet", "Bomb", "Seeker", "PiggyBank", "StealingCross" }); 
		string lastPower = mainChar.lastPower;
		if(_numPowerups.Contains(lastPower))
			_numPowerups.Remove(lastPower);


		float advantage = mainChar.calculateAdvantage();
		// Sets the centre of the pick; with 8 candidates and advantage 0 it is 7 × 0.5 = 3.5, and
		// the clamp to [1, 5.5] leaves it unchanged.
		float distanceBetween0and0_5 = (_numPowerups.Count-1)*0.5f  ;


		float distanceBetween0and1 =  (advantage*_numPowerups.Count*0.4f+distanceBetween0and0_5);

		distanceBetween0and1 = Mathf.Clamp(distanceBetween0and1,1,_numPowerups.Count-2.5f);

		float luck = mainChar.myTeam.playerStats.luck;
		// The stored luck takes effect with chance luck/50. When it does, it is spent (reset to
		// zero), scaled by 0.015 and then by the candidate count, which widens the spread of the
		// pick.
		if(UnityEngine.Random.value*50 > luck)
			luck = 0;


		else{
			mainChar.myTeam.playerStats.luck = 0;
			luck *= 0.015f;
		}

		luck *= _numPowerups.Count;


		// Spread is count + 2 − 4·|advantage| + luck, so at 8 candidates and advantage 0 it is 10.
		// aimFor then gives 3.5 ± 10·r1·r2, clamped to [0, 7] and rounded to an index.
		int aimedI = Mathf.RoundToInt(aimFor(distanceBetween0and1,((_numPowerups.Count+2) -4*Mathf.Abs(advantage) +luck),2,0,_numPowerups.Count-1));
		// Lower indices add more luck for later picks: index 2 of 8 with advantage 0 adds 6 × 0.33
		// = 1.98.
		mainChar.myTeam.playerStats.luck += (_numPowerups.Count-aimedI)*0.33f+(_numPowerups.Count-aimedI)*advantage*0.165f;


		MakePower(_numPowerups[aimedI], mainChar);
    }

	/// <summary>
	/// Multiplies one by precision random values, scales by randomness, flips the sign with even
	/// odds and adds center. More precision keeps results nearer center. The result is clamped to
	/// [min, max].
	/// </summary>
	public float aimFor(float center, float randomness, float precision = 3,float min = -100000,float max = 100000){
		float modifier = 1;
		
		while(precision-- > 0){
			modifier *= UnityEngine.Random.value;
		}
		modifier *= randomness;
		if(UnityEngine.Random.value > 0.5)
			modifier *= -1;
		modifier += center;
		modifier = Mathf.Clamp(modifier,min,max);
		return modifier;
	}

    /// <summary>
    /// Records the power as the character's last one, so the next GiveBonus leaves it out.
    /// </summary>
    private void MakePower(string p, MainChar mainChar)
    {
        mainChar.lastPower = p;
        if (p == "Seeker")
        {
            mainChar.stopEffect(string.Empty);
            GameObject _sGo = Pooled.instantiate("seeker");
            Vector3 _pos = mainChar.transform.position;
            // The seeker is placed 15 units lower in z than the character.
            _pos.z -= 15;
            _sGo.transform.position = _pos;
            Seeker _s = _sGo.GetComponent<Seeker>();
            _s.myMaster = mainChar;
            _s.init2();
            mainChar.startEffect(p);
            mainChar.receiveSeeker(_s);
        }
        else if (p == "Bleeding" || p == "ReverseMagnet")
        {
            // Bleeding and ReverseMagnet go onto every character whose team differs from the
            // kicker's, not onto the kicker.
            int _i = PlayerManager.allChars.Length;
            while (_i-- > 0)
            {
                MainChar _mC = PlayerManager.allChars[_i];
                if (_mC.myTeam != mainChar.myTeam)
                {
                    popHat(p, _mC);
                }
            }

        }
        else {
            popHat(p, mainChar);
        }
    }

    /// <summary>
    /// Spawns a powerup 10 units higher in z than the ball and makes it follow the character. Its
    /// diff is 40 when the character has a goat, else 30.
    /// </summary>
    private void popHat(string p, MainChar mainChar)
    {
        mainChar.stopEffect(string.Empty);
        GameObject _pGo = Pooled.instantiate("powerup");
        Vector3 _pos = transform.position;
        _pos.z += 10;
        _pGo.transform.position = _pos;
        Powerup _p = _pGo.GetComponent<Powerup>();
        _p.myMaster = mainChar;
        _p.type = p;
        _p.beginFollow(mainChar.transform, true);
        if (mainChar.myGoat != null)
        {
            _p.diff = 40;
        }
        else
        {
            _p.diff = 30;
        }
        _p.init2();
        // PiggyBank is the one type never passed to acquireAPowerup.
        if (p != "PiggyBank")
        {
            mainChar.acquireAPowerup(_p);
        }
    }

	void restart()
	{
		isEnabled = true;
	}
	
	void OnCollisionEnter(Collision col)
	{
		// Each physical contact keeps 88% of the current velocity.
		rig.velocity *= 0.88f;
	}
	
	
	void removeJustCollided()
	{
		justCollided = false;
	}
	
	void unCooldown()
	{
		onCooldown = false;
	}
	
	
	public void updateKick()
	{
		// Spin decays by 10% per tick until its magnitude reaches 1.
		if(rig.angularVelocity.magnitude > 1)
			rig.angularVelocity *= 0.9f;
		

		
		rig.velocity = rig.velocity*0.993f;
		
		
		// Below speed 1 the ball stops dead and hands control to the bobbing update.
		if(rig.velocity.magnitude < 1)
		{
			rig.velocity = Vector3.zero;
			pup.SetUpdate(update);
		}
		
	}
	
	public void update()
	{
		if(rig.angularVelocity.magnitude > 1)
			rig.angularVelocity *= 0.9f;
		
		rig.velocity *= 0.8f;
		
		// Phase advances by 0.07 per tick, about 90 ticks per bob cycle. The 0.8 damping keeps the
		// added sine push from building up without bound.
		sinePhase += 0.07f;
		
		rig.velocity += new Vector3(0,Mathf.Sin(sinePhase)*11,0);
		
	}


	
	protected virtual void weakCollision(CollisionInfo inf)
	{
		// Replies only to messages that are not themselves replies, and marks its own reply as
		// answering, so two objects don't ping each other forever.
		if(inf.answering == false)
		{
			inf.toucher.SendMessage("attackCollision",new CollisionInfo(this,colIdentity,true),SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	public Collider getCollider(string type)
	{
		
		// Returns the first child collider on the layer named by type, or null when none matches.
		Collider[] cols = GetComponentsInChildren<Collider>();
		
		
		LayerMask nameToLayer = LayerMask.NameToLayer(type);
		
		foreach(Collider col in cols)
		{
			if(col.gameObject.layer == nameToLayer)
				return col;
		}
		
		return null;
	}
	
	public void enterCollision(GameObject other, string type, Bounds bounds)
	{
		
		// Sends the message named by type to the other object, carrying this ball and its "ball"
		// identity.
		other.SendMessage(type,new CollisionInfo(this,colIdentity),SendMessageOptions.DontRequireReceiver);
	}
	
	
}
