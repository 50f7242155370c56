/*
 * Animates a background rat that wanders the screen in random hops, flees from nearby player
 * characters and darts around quickly while a chest event runs. In Start, a rat either deactivates
 * itself or picks a spawn point on a screen edge. It then starts walkUpdate through its Puppet,
 * either after a short random delay or, for late rats, only once "GoatCarrierChanged" fires.
 * walkUpdate applies steering forces to vX/vY, damps them by friction and moves the rat. The flee,
 * unflee and crazy handlers change only flags, ranges and speed, which walkUpdate reads on the
 * next tick.
 */
using UnityEngine;

public class BgAnimTotoTempleRat : MonoBehaviour
{
	private Puppet pup;
	private tk2dSprite spr;
	private tk2dSpriteAnimator anim;
	/// <summary>
	/// Shared by every rat so that at most two rats are removed and the queue position of postponed
	/// rats can be worked out.
	/// </summary>
	public static int ratDeleted;
	public static int ratCurrentlyActive;
	int whatWasMyPostponedPosition;
	
	float spd;
	float frict;
	float vX;
	float vY;
	Vector3 goingTo;
	float myBubbleFishSpanX;
	float myBubbleFishSpanY;
	Vector4 bounds;
	int inst;
	Vector2 direction;
	int maxRange;
	int minRange;
	bool fleeing;
	bool unFleeingActivated;
	bool targetReached;
	bool inRange;

	Transform realFish;
	tk2dSprite realFishSpr;
	Puppet realFishPup;
	Puppet realFishParentPup;

	int coolDownFingNextTargetToReach;
	int coolDownNextBoost;

	bool tailRepos;
	bool ratIsGoingCrazy;
	
	void Awake()
	{
		pup = GetComponent<Puppet>();
		spr = GetComponent<tk2dSprite>();
		anim = transform.FindChild("Tail").GetComponent<tk2dSpriteAnimator>();

		GameMaster.caller.Listen("chestEventHasStarted", goingCrazy);
		GameMaster.caller.Listen("chestHitChestHit", goingCrazyNoMore);

		// Every rat resets the shared counters here, so the counting in setStartingPos starts from
		// zero as long as all rats wake before the first Start runs.
		ratDeleted = 0;
		ratCurrentlyActive = 0;
		inst = GetInstanceID();

		// x from 0 to 1280 and y from 0 down to -720; the y axis grows negative downward.
		bounds = new Vector4(0, 0, 1280, -720);
		vX = 0;
		vY = 0;
		setSpd(0.0f);
		frict = 0.92f;
		maxRange = 225;
		minRange = 75;
		unFleeingActivated = true;
		coolDownNextBoost = 0;
		targetReached = false;
		// Number of idle updates spent at a reached target before the next hop is chosen.
		coolDownFingNextTargetToReach = Random.Range(60, 150);
	}

	void Start()
	{
		setStartingPos();
		setRatWalking();
	}

	void setStartingPos()
	{
		// A 10% chance to remove this rat, allowed for at most two rats across the scene.
		if(Random.value < 0.1f && ratDeleted < 2)
		{
			ratDeleted ++;
			gameObject.SetActive(false);
			return;
		}

		ratCurrentlyActive ++;

		int startPos = Random.Range(0, 4);

		switch(startPos)
		{
		case 0:
			transform.position = new Vector3(0, Random.Range(bounds.y, bounds.w), transform.position.z);
			break;
		case 1:
			transform.position = new Vector3(Random.Range(bounds.x, bounds.z), 0, transform.position.z);
			break;
		case 2:
			transform.position = new Vector3(1280, Random.Range(bounds.y, bounds.w), transform.position.z);
			break;
		case 3:
			transform.position = new Vector3(Random.Range(bounds.x, bounds.z), -720, transform.position.z);
			break;
		default:
			transform.position = new Vector3(640, -360, transform.position.z);
			break;
		}

		// Only the first 4 - ratDeleted active rats walk right away. Later ones record their place
		// and wait. For example, with no deletions, the fifth rat stores 5 and later waits
		// Random.Range(700, 740) * 5 before it walks.
		if(ratCurrentlyActive <= 4 - ratDeleted)
		{
			pup.WaitToDo(
				delegate() 
				{ 
					// The instance ID makes the update key unique to each rat.
					pup.SetUpdate(walkUpdate, "ratWalkToTarget" + inst); 
				}, Random.Range(75, 195)
				);
		}
		else
		{
			whatWasMyPostponedPosition = ratCurrentlyActive - ratDeleted;
			pup.Listen("GoatCarrierChanged", onGoatTook);
		}
		
		setPosGoingTo();
	}

	void onGoatTook()
	{
		pup.CancelListen("GoatCarrierChanged", onGoatTook);

		pup.WaitToDo(
			delegate() 
			{ 
				pup.SetUpdate(walkUpdate, "ratWalkToTarget" + inst); 
			}, Random.Range(700, 740) * whatWasMyPostponedPosition
			);
	}

	void setPosGoingTo()
	{
		targetReached = false;
		coolDownFingNextTargetToReach = Random.Range(60, 150);

		if(ratIsGoingCrazy)
		{
			coolDownFingNextTargetToReach = Random.Range(5, 15);
		}

		Vector3 middle = transform.position;

		// Each axis moves 75 to 224 away, with a random sign. The clamps keep the target inside x
		// 120..1160 and y -612..-144, so from (1200, -100) a +150/+80 hop is clamped to (1160,
		// -144).
		float newX = Random.Range(minRange, maxRange);
		if(Random.value < 0.5f) {newX *= -1;}
		float newY = Random.Range(minRange, maxRange);
		if(Random.value < 0.5f) {newY *= -1;}

		goingTo = new Vector3(middle.x + newX, middle.y + newY, middle.z);
		goingTo.x = Mathf.Max(goingTo.x, bounds.x + 120);
		goingTo.x = Mathf.Min(goingTo.x, bounds.z - 120);
		goingTo.y = Mathf.Min(goingTo.y, bounds.y - 144);
		goingTo.y = Mathf.Max(goingTo.y, bounds.w + 108);
	}

	void walkUpdate()
	{
		if(!ratIsGoingCrazy)
		{
			int nbMain = PlayerManager.allChars.Length;
			// Iterates every character. Any character within 120 marks the rat as fleeing. The
			// flee direction is captured only on first contact and points toward that character,
			// so subtracting it pushes the rat away.
			while (nbMain --> 0) 
			{
				MainChar mChar = PlayerManager.allChars[nbMain];
				float dist = Vector2.Distance(transform.position, mChar.transform.position);

				if(dist <= 120)
				{
					if(!fleeing)
					{
						direction = mChar.publicTrans.position - transform.position;
						direction.Normalize();
						direction *= 0.5f;

						setSpd(2.8f);

						Vector2 dir = mChar.publicTrans.position - transform.position;
						boostV(dir, 3.4f);

						setRatWalkingToFleeing();
					}

					fleeing = true;
					setFleeingFlagsAndStuff();
				}
				else
				{
					inRange = false;
				}

				if(fleeing)
				{
					if(inRange)
					{
						// Past the screen edge plus margin the sign flips, which pulls the rat
						// back toward the character and inward rather than further off screen.
						if(transform.position.x < bounds.x - 10 || transform.position.x > bounds.z + 10)
						{
							vX += direction.x * spd;
						}
						else
						{
							vX -= direction.x * spd;
						}

						if(transform.position.y < bounds.w - 8 || transform.position.y > bounds.y - 28)
						{
							vY += direction.y * spd;
						}
						else
						{
							vY -= direction.y * spd;
						}
					}

					// The checks are signed, so a rat moving fast in a negative direction also
					// passes. Once out of range, unFlee is scheduled once after 90; a new contact
					// cancels it in setFleeingFlagsAndStuff.
					if(!inRange && vX < 0.08f && vY < 0.08f && !unFleeingActivated)
					{
						unFleeingActivated = true;

						setRatNotWalking();
						pup.WaitToDo(unFlee, 90, "unFleeingSoon" + inst);
					}
				}
			}
		}

		if(!fleeing)
		{
			// Steers toward goingTo until within 10. After that it idles until the cooldown goes
			// below zero, then picks a new hop.
			if(Vector2.Distance(transform.position, goingTo) > 10f && !targetReached)
			{
				direction = goingTo - transform.position;
				direction.Normalize();
				direction *= 0.5f;

				vX += direction.x * spd;
				vY += direction.y * spd;
			}
			else
			{
				if(!tailRepos)
				{
					setRatNotWalking();
				}

				targetReached = true;
				if(coolDownFingNextTargetToReach -- < 0)
				{
					setRatWalking();
					setPosGoingTo();
				}
			}
		}

		// Friction of 0.92 per update means velocity falls to about 43% after ten updates without
		// force.
		vX *= frict;
		vY *= frict;
		
		coolDownNextBoost --;

		transform.Translate (vX, vY, 0, null);
		// Turns the sprite's up axis to face the current velocity.
		transform.rotation = Quaternion.FromToRotation(Vector3.up, new Vector3(vX, vY, 0));
	}

	void setRatNotWalking()
	{
		tailRepos = true;
		anim.ClipFps = 7;
	}

	void setRatWalking()
	{
		tailRepos = false;
		anim.ClipFps = 14;
	}

	void setRatWalkingToFleeing()
	{
		tailRepos = false;
		anim.ClipFps = 22;
	}

	void boostV(Vector2 dir, float b)
	{
		coolDownNextBoost = 90;
		dir.Normalize ();
		// The -1 throws the rat away from dir, with each axis scaled by a random 0.75 to 1.25.
		vX = b * dir.x * Random.Range (0.75f, 1.25f) * -1;
		vY = b * dir.y * Random.Range (0.75f, 1.25f) * -1;
	}

	void setFleeingFlagsAndStuff()
	{
		inRange = true;
		pup.CancelWaitToDo("unFleeingSoon" + inst);
		unFleeingActivated = false;
	}

	void goingCrazy()
	{
		// The rat only changes 60 after the event, in goingCrazyForReal.
		pup.WaitToDo(goingCrazyForReal, 60, "ratIsCrazy" + inst);
	}

	void goingCrazyForReal()
	{
		// Shorter hops of 25 to 99 with 5 to 14 idle ticks make the rat dart in place, and
		// walkUpdate skips player checks while ratIsGoingCrazy is set.
		maxRange = 100;
		minRange = 25;
		fleeing = false;
		pup.CancelWaitToDo("unFleeingSoon" + inst);
		unFleeingActivated = false;
		ratIsGoingCrazy = true;
		setRatWalkingToFleeing();
		setPosGoingTo();
		setSpd(3.2f);
	}

	void goingCrazyNoMore()
	{
		maxRange = 225;
		minRange = 75;
		ratIsGoingCrazy = false;
		coolDownFingNextTargetToReach = Random.Range(45, 105);
		targetReached = true;
		setRatNotWalking();
		setSpd(0.0f);
	}
	
	void unFlee()
	{
		fleeing = false;
		setPosGoingTo();
		setSpd(0.0f);
	}
	
	void setSpd(float level)
	{
		// level 0 gives 0.25 to 0.325, level 2.8 gives 0.81 to 0.885 and level 3.2 gives 0.89 to
		// 0.965.
		spd = Random.Range(0.25f + 0.2f * level, 0.325f + 0.2f * level);
		spd *= 1.0f;
	}
}
