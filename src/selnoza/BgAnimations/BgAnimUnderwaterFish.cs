/*
 * Animates a background fish inside a bubble. It first drifts at random around its parent's
 * position, then follows a character, and it flees from characters that come close. In normal
 * modes the fish wanders within ±55 of the parent until "GoatCarrierChanged0" sets goatTaken.
 * After that, swimUpdate keeps aiming it at whichever character has the goat, plus a random
 * offset. In Collector mode it instead follows myCollectorTarget and may switch to a nearby
 * character. swimUpdate turns these targets and flee rules into forces on vX/vY, then moves the
 * fish and flips its sprite. Two looping tweens wobble the inner fish on its own.
 */
using UnityEngine;
using Holoville.HOTween;

public class BgAnimUnderwaterFish : MonoBehaviour 
{
	private Puppet pup;
	
	float spd;
	float frict;
	float vX;
	float vY;
	Vector3 goingTo;
	float myBubbleFishSpanX;
	float myBubbleFishSpanY;
	Vector3 middle;
	int spanMiddle;
	int inst;
	Vector2 direction;
	bool fleeing;
	bool fleeingEnTa;
	bool unFleeingActivated;
	bool targetReached;
	bool inRange;
	bool goatTaken;
	bool justSetTheFleeingFlag;
	bool collectorModeActivated;

	Transform realFish;
	tk2dSprite realFishSpr;
	Puppet realFishPup;
	Puppet realFishParentPup;

	int coolDownFingNextTargetToReach;
	int coolDownNextBoost;

	int iSetMyMindOnYou;
	MainChar myCollectorTarget;
	
	void Awake()
	{
		pup = GetComponent<Puppet>();

		if(FPI.sessionStats.currentMode != "Collector")
		{
			pup.Listen("GoatCarrierChanged0", nowChasingTheBubbleFish);
		}
		else
		{
			goatTaken = true;
			collectorModeActivated = true;
			// Update ticks before the fish may switch to another character in Collector mode.
			iSetMyMindOnYou = 300;
			// Waits 55 before picking a random character, since swimUpdate reads myCollectorTarget
			// only once it starts after 60 to 119.
			pup.WaitToDo(getInitialTarget, 55);
		}

		realFish = transform.FindChild("fishInside/fishInsideInside").transform;
		realFishSpr = realFish.GetComponent<tk2dSprite>();
		realFishPup = realFish.GetComponent<Puppet>();
		realFishParentPup = realFish.parent.GetComponent<Puppet>();

		inst = GetInstanceID();
		// The parent's position is read once, so wandering is anchored to where the parent was at
		// wake time.
		middle = transform.parent.position;
		spanMiddle = 55;

		vX = 0;
		vY = 0;
		setSpd(0.0f);
		frict = 0.97f;
		unFleeingActivated = true;
		coolDownNextBoost = 0;

		setPosGoingTo();
	}

	void getInitialTarget()
	{
		myCollectorTarget = PlayerManager.allChars [Random.Range (0, PlayerManager.allChars.Length)];
		setPosGoingTo ();
	}

	void Start()
	{
		woobleMyFishInsideLeftRight1 ();
		woobleMyFishInsideUpDown1 ();
		
		pup.WaitToDo(
			delegate() 
			{ 
				pup.SetUpdate(swimUpdate, "fishSwimmingToTarget" + inst); 
			}, Random.Range(60, 120)
			);
	}

	void setPosGoingTo()
	{
		targetReached = false;
		coolDownFingNextTargetToReach = 120;

		if(!goatTaken)
		{
			// Before the goat is taken, this is a fixed point near middle. Afterwards only the
			// offset is rolled, because swimUpdate rebuilds goingTo from the followed character
			// every tick.
			goingTo = new Vector3(middle.x + Random.Range(-spanMiddle,spanMiddle), middle.y +  Random.Range(-spanMiddle,spanMiddle), middle.z);
		}
		else
		{
			myBubbleFishSpanX = Random.Range(-spanMiddle, spanMiddle);
			myBubbleFishSpanY = Random.Range(-spanMiddle, spanMiddle);
		}
	}

	void nowChasingTheBubbleFish()
	{
		goatTaken = true;
		setPosGoingTo();
		pup.CancelListen("GoatCarrierChanged0", nowChasingTheBubbleFish);
	}

	void swimUpdate()
	{
		int nbMain = PlayerManager.allChars.Length;
		while (nbMain --> 0) 
		{
			MainChar mChar = PlayerManager.allChars[nbMain];
			float dist = Vector2.Distance(transform.position, mChar.transform.position);

			if(!collectorModeActivated)
			{
				if(!PlayerManager.allChars[nbMain].hasTheGoat)
				{
					// Within 40 triggers the strong flee and within 120 the weaker one. Each speed
					// is set only on entry, so a fish already in strong flee keeps speed level
					// 3.4.
					if(dist <= 40)
					{
						if(!fleeingEnTa)
						{
							setSpd(3.4f);
							fleeingEnTa = true;
						}

						setFleeingFlagsAndStuff();
					}
					else if(dist <= 120)
					{
						if(!fleeing)
						{
							setSpd(1.4f);
							fleeing = true;
							justSetTheFleeingFlag = true;
						}
						setFleeingFlagsAndStuff();
					}
					else
					{
						inRange = false;
					}

					// && binds tighter than ||, so the first tick of a weak flee always boosts.
					// After that, a boost needs contact, total speed under 1.2 and the 90-tick
					// cooldown to have run out.
					if(inRange && Mathf.Abs(vX) + Mathf.Abs(vY) < 1.2f && coolDownNextBoost <= 0 || justSetTheFleeingFlag)
					{
						justSetTheFleeingFlag = false;
						Vector2 dir = mChar.publicTrans.position - transform.position;

						boostV(dir, 3.8f);
					}
				}
				else if(goatTaken)
				{
					// Follows the carrier with the offset rolled in setPosGoingTo.
					goingTo = new Vector3(PlayerManager.allChars[nbMain].transform.position.x + myBubbleFishSpanX, PlayerManager.allChars[nbMain].transform.position.y + myBubbleFishSpanY, middle.z);
				}
			}
			else
			{
				// The counter drops once per character per tick, so with two characters it runs
				// out twice as fast. When it is spent, the first character checked within 120
				// becomes the new target and resets it to 300.
				if((iSetMyMindOnYou -= 1) < 0)
				{
					if(dist <= 120)
					{
						iSetMyMindOnYou = 300;
						myCollectorTarget = PlayerManager.allChars[nbMain];
					}
				}
			}

			if(fleeing || fleeingEnTa)
			{
				if(inRange)
				{
					direction = mChar.publicTrans.position - transform.position;
					direction.Normalize();
					direction *= 0.5f;
					
					// Hard-coded screen margins: outside them the push is reversed so the fish
					// does not leave the area.
					if(transform.position.x < 140 || transform.position.x > 1140)
					{
						vX += direction.x * spd;
					}
					else
					{
						vX -= direction.x * spd;
					}

					if(transform.position.y < -594 || transform.position.y > -198)
					{
						vY += direction.y * spd;
					}
					else
					{
						vY -= direction.y * spd;
					}
				}

				// The signed checks and the single 90-tick schedule work as in the rat; a renewed
				// contact cancels the pending unFlee.
				if(!inRange && vX < 0.08f && vY < 0.08f && !unFleeingActivated)
				{
					unFleeingActivated = true;
					pup.WaitToDo(unFlee, 90, "unFleeingSoon" + inst);
				}
			}
		}
		
		if(collectorModeActivated)
		{
			goingTo = new Vector3(myCollectorTarget.transform.position.x + myBubbleFishSpanX, myCollectorTarget.transform.position.y + myBubbleFishSpanY, middle.z);
		}
		
		if(!fleeing && !fleeingEnTa)
		{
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
				targetReached = true;
				if(coolDownFingNextTargetToReach -- < 0)
				{
					setPosGoingTo();
				}
			}
		}

		vX *= frict;
		vY *= frict;
		
		coolDownNextBoost --;

		// Faces the fish by the sign of this tick's horizontal motion.
		checkFacingDirection(transform.position.x, transform.position.x + vX);

		transform.Translate (vX, vY, 0, null);
	}

	void boostV(Vector2 dir, float b)
	{
		coolDownNextBoost = 90;
		dir.Normalize ();
		vX = b * dir.x * Random.Range (0.75f, 1.25f) * -1;
		vY = b * dir.y * Random.Range (0.75f, 1.25f) * -1;
	}

	void setFleeingFlagsAndStuff()
	{
		inRange = true;
		pup.CancelWaitToDo("unFleeingSoon" + inst);
		unFleeingActivated = false;
	}

	void unFlee()
	{
		fleeing = fleeingEnTa = targetReached = false;
		setSpd(0.0f);
	}

	void setSpd(float level)
	{
		// level 0 gives 0.085 to 0.149 after the 0.85 scale; level 3.4 gives about 0.663 to 0.727.
		spd = Random.Range(0.1f + 0.2f * level, 0.175f + 0.2f * level);
		spd *= 0.85f;
	}

	void checkFacingDirection(float fishX, float targetX)
	{
		if(targetX - fishX < 0)
		{
			realFishSpr.scale = new Vector3(1, 1, 1);
		}
		else
		{
			realFishSpr.scale = new Vector3(-1, 1, 1);
		}
	}

	void woobleMyFishInsideLeftRight1()
	{
		// Each leg's OnComplete starts the opposite leg, so the sideways wobble loops forever with
		// a new random length and distance every time.
		realFishPup.Tween(realFish, Random.Range(0.9f, 1.3f), new TweenParms().Prop("localPosition", new Vector3(Random.Range(4, 8), 0)).Ease(EaseType.EaseInOutQuad).OnComplete(woobleMyFishInsideLeftRight2), "wobbelingLR" + inst);
	}
	void woobleMyFishInsideLeftRight2()
	{
		realFishPup.Tween(realFish, Random.Range(0.9f, 1.3f), new TweenParms().Prop("localPosition", new Vector3(Random.Range(-4, -8), 0)).Ease(EaseType.EaseInOutQuad).OnComplete(woobleMyFishInsideLeftRight1), "wobbelingLR" + inst);
	}


	void woobleMyFishInsideUpDown1()
	{
		// Wobbles the parent vertically, independent of the sideways loop on the child.
		realFishParentPup.Tween(realFish.parent.transform, Random.Range(1.2f, 1.6f), new TweenParms().Prop("localPosition", new Vector3(0, Random.Range(2, 4))).Ease(EaseType.EaseInOutQuad).OnComplete(woobleMyFishInsideUpDown2), "wobbelingUD" + inst);
	}
	void woobleMyFishInsideUpDown2()
	{
		realFishParentPup.Tween(realFish.parent.transform, Random.Range(1.2f, 1.6f), new TweenParms().Prop("localPosition", new Vector3(0, Random.Range(-2, -4))).Ease(EaseType.EaseInOutQuad).OnComplete(woobleMyFishInsideUpDown1), "wobbelingUD" + inst);
	}

}
