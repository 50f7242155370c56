/*
 * Spawns pooled "Coin" orbs around this object, each carrying a denomination from 0 to 3 and aimed
 * at a target. distribute spawns a whole burst at once. ShootOverTime and distributeOverTime build
 * a coin list, wait for the delay, and then spread the spawning across time updates through a
 * fractional accumulator; endLoseCoin spawns whatever remains. The list, accumulator, rate and
 * shoots flag are shared fields, so a new timed call replaces a pending one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CoinsDistributor : MonoBehaviour
{
	protected Puppet pup;
	protected MainChar target;
	bool shoots;

	
	public virtual void Awake () {
		pup = GetComponent<Puppet>();
	}

	protected void ShootOverTime (int pointsLost, int delay, int time, MainChar target)
	{
		// stolenPoints gets the full amount before it is split into coins.
		if(target!=null)target.stolenPoints = pointsLost;
		this.target = target;
		List<int> pointsLeft = new List<int>();	
		// Only value-2 coins are used, one per 50 points. For example, 230 gives four coins and
		// the remaining 30 is dropped.
		int k = pointsLost/50;
		pointsLost -= k*50;
		while(k-->0)
		{
			pointsLeft.Add(2);
		}
		pointsLostList = pointsLeft;
		numToDistributeToDate=0;
		shoots = true;
		numCoinsToDistributePerFrame = (float)pointsLeft.Count/(float)time;
		pup.WaitToDo(()=>{
			beginLoseCoins(time);
		},delay);
	}

	protected void distributeOverTime (int pointsLost,int delay,int time,MainChar target)
	{
		shoots = false;
		if(target!=null)target.stolenPoints = pointsLost;
		this.target = target;
		List<int> pointsLeft = new List<int>();	
		// 230 gives k = 205/50 = 4, leaving 30, so i = 3, which makes four value-2 coins and three
		// value-1 coins.
		int k = (pointsLost-25)/50;
		pointsLost -= k*50;
		int i = pointsLost/10;
		while(k-->0)
		{
			pointsLeft.Add(2);
		}
		while(i-->0)
		{
			pointsLeft.Add(1);
		}
		pointsLostList = pointsLeft;
		numToDistributeToDate=0;
		numCoinsToDistributePerFrame = (float)pointsLeft.Count/(float)time;
		pup.WaitToDo(()=>{
			beginLoseCoins(time);
		},delay);

	}

	void beginLoseCoins (int time)
	{
		pup.SetUpdate(distributeCoinsOverTimeUpdate,"distCoin");
		pup.WaitToDo(endLoseCoin,time);
		
	}

	void distributeCoinsOverTimeUpdate ()
	{
		// For example, 7 coins over 20 updates gives 0.35 per update. The third update reaches
		// 1.05, spawns one coin, and carries 0.05 forward.
		numToDistributeToDate+=numCoinsToDistributePerFrame;


		if(numToDistributeToDate>=1)
		{
			distributeNumCoins((int)numToDistributeToDate);
			numToDistributeToDate-= (int)numToDistributeToDate;
		}
	}

	void endLoseCoin ()
	{
		pup.SetUpdate(null,"distCoin");
		// Spawns every coin still left; distributeNumCoins stops once the list is empty.
		distributeNumCoins(pointsLostList.Count);
	}

	void distributeNumCoins (int p)
	{
		if(shoots)
			this.SendMessage("shootCoin",SendMessageOptions.DontRequireReceiver);

		float str = UnityEngine.Random.value*200;

		float zStr = .967f;

		float base_str = 1050;
		while(p-->0)
		{
			if(pointsLostList.Count<=0)break;

			// Coins are taken at random so the denominations are mixed across the launch angles.
			int randomIndex = (int)(UnityEngine.Random.value*pointsLostList.Count);
			int num = pointsLostList[randomIndex];
			pointsLostList.RemoveAt(randomIndex);
			GameObject g = Pooled.instantiate("Coin");
			Vector3 pos = transform.position;
			// The z depth depends on the coin value, so each denomination gets its own depth.
			pos.z = 141-num;
			pos.y+=20;
			g.transform.position = pos;
			// The angle moves by a random step for each coin, and the base distance grows by 15,
			// so later coins fly farther.
			str+= UnityEngine.Random.Range(40,15);
			base_str+=15;
			
			float d = UnityEngine.Random.Range(base_str,base_str+450);
			float pX = Mathf.Cos(str)*d;
			float pY = Mathf.Sin(str)*d;
			float pZ = zStr+UnityEngine.Random.Range(-.01f,.01f);
			g.GetComponent<PointsOrb>().spawn(pX,pY,pZ,num,target,true,false,false,shoots);
		}
	}
	List<int> pointsLostList;
	float numToDistributeToDate;
	float numCoinsToDistributePerFrame;

	protected float myBaseStr = 650;
	protected void distribute (int pointsLost,MainChar target=null, bool direct=false, bool overTime =false)
	{
		if(target!=null)target.stolenPoints = pointsLost;
		List<int> pointsLeft = new List<int>();
		if(!direct)
		{

			// For example, 530 gives k = 430/200 = 2, leaving 130; i = 105/50 = 2, leaving 30; j =
			// 3. That makes two value-3 coins, two value-2 coins and three value-1 coins.
			int k  = (pointsLost-100)/200;
			pointsLost -= k*200;
			int i = (pointsLost-25)/50;
			pointsLost -= i*50;
			int j = pointsLost/10;

			while(k-->0)
			{
				pointsLeft.Add(3);
			}

			while(i-->0)
			{
				pointsLeft.Add(2);
			}

			while(j-->0)
			{
				pointsLeft.Add(1);
			}
		}
		else
		{
			// direct mode handles only 3 points (one value-0 coin) and 10 points (one value-1
			// coin); any other amount spawns nothing.
			if(pointsLost==3)
			{
				pointsLeft.Add(0);
			}
			else if(pointsLost==10)
			{
				pointsLeft.Add(1);
			}
		}

		float str = UnityEngine.Random.value*200;

		float zStr = .967f;

		// myBaseStr is protected, so subclasses can change how far the burst spreads.
		float base_str = myBaseStr;
		while(pointsLeft.Count>0)
		{
			int randomIndex = (int)(UnityEngine.Random.value*pointsLeft.Count);
			int num = pointsLeft[randomIndex];
			pointsLeft.RemoveAt(randomIndex);
			GameObject g = Pooled.instantiate("Coin");
			Vector3 pos = transform.position;
			pos.z = 141-num;
			g.transform.position = pos;
			str+= UnityEngine.Random.Range(40,15);
			base_str+=15;

			float d = UnityEngine.Random.Range(base_str,base_str+400);
			float pX = Mathf.Cos(str)*d;
			float pY = Mathf.Sin(str)*d;
			float pZ = zStr+UnityEngine.Random.Range(-.01f,.01f);
			g.GetComponent<tk2dSprite>().color = color;
			// The orb is told it is coloured whenever color is not black.
			g.GetComponent<PointsOrb>().spawn(pX,pY,pZ,num,target,false,color!=Color.black);
		}
	}
	public Color color = Color.black;
}
