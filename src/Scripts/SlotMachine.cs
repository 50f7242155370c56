/*
 * Runs the slot machine event cycle. The first "GoatCarrierChanged" event starts a roll. beginRoll
 * picks a random outcome, spins every registered lane toward it, and triggers the matching
 * game-wide effect once the slowest lane has had time to stop. Each effect schedules reset, which
 * covers the lanes again and starts the next roll after 300, so the cycle keeps going on its own.
 */
using UnityEngine;
using System.Collections.Generic;
public class SlotMachine : MonoBehaviour
{
	Puppet pup;
	List<SlotLane> lanes = new List<SlotLane>();
	public static SlotMachine instance;
	void Awake()
	{
		GameMaster.caller.Listen("GoatCarrierChanged",startSlot);
		pup = GetComponent<Puppet>();
		instance = this;
	}
	int numValues = 5;
	void startSlot(){
		// Stops listening straight away, so only the first carrier change starts the machine;
		// later rolls come from reset.
		GameMaster.caller.CancelListen("GoatCarrierChanged",startSlot);
		beginRoll();
	}

	void Start()
	{
		// Sorts lanes left to right by local x, so the lane with the largest x rolls longest.
		lanes.Sort(compare);
	}
	
	int compare(SlotLane x, SlotLane y)
	{
		return x.transform.localPosition.x.CompareTo(y.transform.localPosition.x);
	}
	
	public void beginRoll()
	{
		int val = Random.Range(0,numValues);
		Debug.Log(val);
		int i = lanes.Count;
		
		
		float turnTime = Random.Range(5f,5.5f);
		// Converts turnTime to the wait count at 60 per second and adds 30. The first lane rolled
		// gets the full turnTime, so the effect waits for the slowest lane.
		pup.WaitToDo(()=>{rolled(val);},(int)(turnTime*60+30));
		
		while(i-- >0)
		{
			lanes[i].rollTo(val,turnTime);
			// Each earlier lane stops 0.2 to 0.4 sooner, so the lanes settle one after another
			// from left to right.
			turnTime -= Random.Range(0.2f,0.4f);
		}
		
	}
	
	void rolled(int val)
	{
		// Order must match the outcome range: 0 hides the goat, 1 launches coins, 2 spawns party
		// balls, 3 inverts gravity, 4 mixes colours.
		System.Action[] actions = new System.Action[]{hideGoat,coinLauncher,partyballs,invertGravity,mixupAll};

		actions[val]();
	}
	internal void register(SlotLane slotLane)
	{
		lanes.Add(slotLane);
	}
	
	void reset()
	{
		pup.WaitToDo(beginRoll,300);
		foreach(SlotLane sl in lanes){
			sl.cover();
		}
	}
	void partyballs()
	{
		
		pup.WaitToDo(reset,300);
		
		// One diagonal direction per ball, all scaled by 500, so the four balls fly apart from the
		// machine.
		Vector2[] partyballTargetVel = new Vector2[4]{
			new Vector2(-0.5f,0.5f),new Vector2(0.5f,0.5f),new Vector2(0.5f,-0.5f),new Vector2(-0.5f,-0.5f)
		};
		
		List<string> rewards = new List<string>();
		rewards.Add("powerup");
		rewards.Add("bigCoins");
		rewards.Add("midCoins");
		rewards.Add("smallCoins");
		rewards.Add("confettis");
		rewards.Add("freeze");
		
		int i = 4;
		
		Vector3 pos = transform.position;
		pos.z = 153;
		while(i --> 0)
		{
			GameObject go = Pooled.instantiate("partyBall");
			
			go.transform.position = pos;
			go.rigidbody.velocity = partyballTargetVel[i] * 500;
			
			// Picks around the middle of the remaining rewards and then removes the pick. With six
			// rewards the centre is 3, the spread 4.2 and the clamp [0, 5]. Removal gives the four
			// balls four different rewards.
			string aimedString = rewards[(int)aimFor(rewards.Count*0.5f,rewards.Count*0.7f,2,0,rewards.Count-1)];
			rewards.Remove(aimedString);
			go.GetComponent<PartyBall>().init2(aimedString);
		}
			
	}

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

	void coinLauncher()
	{
		GameMaster.caller.Call("launchCoins");
		pup.WaitToDo(reset,420);
	}
	
	void hideGoat()
	{
		GameMaster.caller.Call("hideGoat");
		GameMaster.caller.Call("hideGoat2");
		pup.WaitToDo(reset,300);
	}
	
	void weirdBonus()
	{
		GameMaster.helper.showAllBonuses();
		pup.WaitToDo(reset,300);
	}
	
	public void inverseCam(){
		GameMaster.caller.Call("invertAll");
		
		pup.WaitToDo(inverseCamFinish,1000);
	}

	public void mixupAll(){
		GameMaster.caller.Call("AllTheSameColor");
		
		pup.WaitToDo(stopMixupAll,1000);
	}

	void invertGravity(){
		GameMaster.caller.Call("invertGravity");
		
		pup.WaitToDo(stopInvertGravity,1000);
	}

	void hideObstacles(){
		GameMaster.caller.Call("hideObstacles");
		
		pup.WaitToDo(stopHideObstacles,1000);
	}

	void stopHideObstacles(){
		// Reset runs at once and the end event fires 30 later; the other stop methods follow the
		// same pattern.
		pup.WaitToDo(()=>{GameMaster.caller.Call("hideObstaclesEnd");},30);
		reset();
	}
	
	public void inverseCamFinish(){
		pup.WaitToDo(()=>{GameMaster.caller.Call("invertAllEnd");},30);
		reset();
	}

	void stopInvertGravity(){
		pup.WaitToDo(()=>{GameMaster.caller.Call("invertGravityEnd");},30);
		reset();
	}

	void stopMixupAll(){
		pup.WaitToDo(()=>{GameMaster.caller.Call("AllTheSameColorEnd");},30);
		reset();
	}

	
}
