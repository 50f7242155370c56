/*
 * Power-up block that sits on a BonusTarget, plays a spawn animation, and when touched gives the
 * character a randomly weighted power. init caches the child sprites and builds the looping
 * background color sequence, so it must run before init2, which sizes the block to its target and
 * starts the intro. touch marks the block given, animates it away and after a delay calls
 * GiveBonus. GiveBonus picks a power from the enabled list using the character's advantage and the
 * team's luck. MakePower spawns that power, and disappear returns the block and its target slot to
 * their pools.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;

public class BonusBlock : DashReacter, IPoolable
{
	#region Fields

	private tk2dSprite spr;

	private Pooled pool;

	public int myBlock;
    
	private Puppet pup;

    private tk2dSlicedSprite frame;

    private tk2dSlicedSprite bg;
	
    private tk2dSprite head;
    
    private BoxCollider col;
    
    private ParticleSystem parts;

    private Vector2 origSize;

	private Sequence timeline;

	/// <summary>
	/// Set on the first touch, so later touches return an empty string instead of granting a second
	/// power.
	/// </summary>
	private bool given;

	/// <summary>
	/// Rest position captured in init2; the touch knock-back tweens away from it and back.
	/// </summary>
	private Vector3 originalPlace;
	
	private tk2dSlicedSprite spawnBG;
	
	private tk2dSpriteAnimator shine;
	
	private tk2dSprite spark;
	
	private Vector3 scale;
	
	/// <summary>
	/// Power chosen by the previous GiveBonus on this block; it is dropped from the next draw when
	/// more than 3 powers remain.
	/// </summary>
	private string lastPower = string.Empty;
	
	private int timeAppeared;
	
	private bool initing;
	
	/// <summary>
	/// Set before init to give the block a flat gray background with no color cycle.
	/// </summary>
	public bool inBomb;
    
	private AIPathNode myIder;
	#endregion
	#region Methods

	/// <summary>
	/// Init on the specified target.
	/// </summary>
	/// <param name='go'>
	/// The target to place the block on.
	/// </param>
	public void init2(BonusTarget go, bool init = false)
	{
		initing = init;
		given = false;

		if (go != null)
		{
			// The collider becomes twice the target's dimensions and keeps its depth; frame and bg
			// are padded from that size.
			var size = (go.dimensions) * 2;
			Vector3 size3 = size;
			size3.z = col.size.z;
			col.size = size3;
			frame.dimensions = size + new Vector2(2.3f, 2f);
            bg.dimensions = size - new Vector2(13f, 15.2f);
            var pos = (go.transform).position;
			pos.z = 122f;
            transform.position = pos;
        }

        // Scale relative to the original collider picks the head size: with an original of 100 by
        // 100 and a target of 40 by 60, the collider becomes 80 by 120 and scale (0.8, 1.2), so
        // the width branch gives 0.8.
        var scale = new Vector3(col.size.x / origSize.x, col.size.y / origSize.y, 1f);

        if (scale.y < 1)
        {
            head.scale = new Vector2(0.6f, 0.6f);
        }
        else if (scale.x < 1)
        {
            head.scale = new Vector2(0.8f, 0.8f);
        }
        else
        {
            head.scale = new Vector2(1, 1);
        }

		// Shine stays hidden until beginShine runs, 14 delay units into the intro.
		shine.GetComponent<Renderer>().enabled = false;
		shine.transform.localScale = scale * 1.02f;
        timeline.Play();

        spawnBG.dimensions = bg.dimensions;
        originalPlace = transform.localPosition;

        beginIntroAnim();

        myIder.appear();
    }
    
    /// <summary>
    /// Begins the intro animation.
    /// </summary>
    private void beginIntroAnim()
    {
        AudioController.Play("powerup_appear_000");
        spark.color = new Color(0f, 0f, 0f, 0f);
        spark.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 40));
        pup.WaitToDo(beginShine, 14);

        spawnBG.color = new Color(1f, 1f, 1f, 0);
        // The collider stays off until beginShine, so the block can't be collected during the
        // intro.
        col.enabled = false;
        bg.GetComponent<Renderer>().enabled = false;
        frame.transform.localScale = new Vector3(0f, 0f, 1f);
        head.transform.localScale = new Vector3(0f, 0f, 1f);
        head.color = frame.color = Color.white;

        // The spark fades in, grows and swings; sparkScaleBack shrinks and fades it once the
        // growth ends.
        pup.Tween(spark, 0.15f,
                  new TweenParms().Prop("color", new Color(1, 1, 1, 1))
                  .Ease(EaseType.EaseOutQuart), "SparkColor");
        pup.Tween(spark.transform, 0.15f,
                  new TweenParms().Prop("localScale", new Vector3(3.4f, 3.4f, 1f))
                      .Ease(EaseType.EaseInQuart)
                      .OnComplete(sparkScaleBack), "Spark");
        pup.Tween(spark.transform, 0.4f,
                  new TweenParms().Prop("rotation", new Vector3(0, 0, -15))
                  .Ease(EaseType.EaseOutExpo), "Spark2");

        // Head and frame overshoot and settle through their scale-back callbacks while fading from
        // white to black.
        pup.Tween(head.transform, 0.15f,
                  new TweenParms().Prop("localScale", new Vector3(2.8f, 2.8f, 1f))
                      .Ease(EaseType.EaseInQuart)
                      .OnComplete(headScaleBack), "tweenHead");
        pup.Tween(frame.transform, 0.05f,
                  new TweenParms().Prop("localScale", new Vector3(1.18f, 1.18f, 1f))
                      .Delay(0.12f)
                      .Ease(EaseType.EaseInQuart)
                      .OnComplete(frameScaleBack), "tweenCadre");
        pup.Tween(head, 0.3f,
                  new TweenParms().Prop("color", Color.black)
                      .Ease(EaseType.EaseInQuad)
                      .Delay(0.1f), "tweenHead2");
        pup.Tween(frame, 0.3f,
                  new TweenParms().Prop("color", Color.black)
                      .Delay(0.1f)
                      .Ease(EaseType.EaseInQuad), "tweenCadre2");


        // After 0.35 the fill turns black, then onSpawnedBG shows bg and fades the fill out again.
        pup.Tween(spawnBG, 0.05f,
                  new TweenParms().Prop("color", Color.black)
                      .Delay(0.35f)
                      .OnComplete(onSpawnedBG), "tweenFilling");
    }

    private void sparkScaleBack(TweenEvent p_callbackData)
    {
        pup.Tween(spark.transform, 0.25f,
                  new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))
                  .Ease(EaseType.EaseOutQuart), "Spark");

        pup.Tween(spark, 0.25f,
				new TweenParms().Prop("color", new Color(0, 0, 0, 0)).Ease(EaseType.EaseInQuart), "SparkColor");

    }

    /// <summary>
    /// Turning the collider back on here is what makes the block collectable.
    /// </summary>
    private void beginShine()
    {
        shine.GetComponent<Renderer>().enabled = true;
        shine.Play("intro");
        timeAppeared = 0;
        col.enabled = true;
    }

    private void increment()
    {
        timeAppeared++;
    }

    private void onSpawnedBG(TweenEvent p_callbackData)
    {
        bg.GetComponent<Renderer>().enabled = true;
        pup.Tween(spawnBG, 0.05f,
                  new TweenParms().Prop("color", new Color(0, 0, 0, 0)), "tweenFilling");
    }
    
    private void frameScaleBack(TweenEvent p_callbackData)
    {
        pup.Tween(frame.transform, 0.23f,
                  new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))
                      .Ease(EaseType.EaseOutQuart), "tweenCadre");
    }
    
    private void headScaleBack()
    {
        pup.Tween(head.transform, 0.25f,
                  new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))
                      .Ease(EaseType.EaseOutQuart), "tweenHead");
    }
	/// <summary>
	/// Touch by the specified character and normal.
	/// </summary>
	/// <param name='mChar'>
	/// The touching character.
	/// </param>
	/// <param name='normal'>
	/// Normal.
	/// </param>
	public override string touch(MainChar mChar, Vector3 normal)
	{
		col.enabled = false;
		myIder.disappear();
		col.enabled = true;
		
		if (given)
		{
			return string.Empty;
		}

		// Clones credit their source character, so the power and the stats go to the original.
		if (mChar.isCloneOf != null)
		{
			mChar = mChar.isCloneOf;
		}

		// given, the disabled collider and the paused color cycle together stop a second
		// collection.
		given = true;

		scale = transform.localScale;
		col.enabled = false;
		timeline.Pause();
		disappearTouched(normal);

		mChar.myTeam.playerStats.powerupsTaken++;

		// Explosive Goat modes grant after 1 delay unit and other modes after 12, which leaves
		// time for the knock-back animation.
		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
		{
			pup.WaitToDo(() => { GiveBonus(mChar); }, 1);
		}
		else
		{
			pup.WaitToDo(() => { GiveBonus(mChar); }, 12);
		}

		return "bonus";
	}

	private void explodeInParticles()
	{
		// Goat modes skip the particle burst.
		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
		{
			return;
		}
		var obj = Pooled.instantiate("powerupPop");
		obj.transform.position = transform.position + new Vector3(0, 0, 2);
	}

	private void disappearTouched(Vector3 normal)
	{
        foreach (var tkSpr in GetComponentsInChildren<tk2dBaseSprite>())
        {
            tkSpr.color = Color.white;
        }
		// The contact normal is scaled by the block's scale and pushed 20 units, so a normal of
		// (1, 0) on a block of scale 2 moves it 40 units the other way along x before
		// disappearTouched2 returns it to originalPlace.
		normal = new Vector3(normal.x * scale.x, normal.y * scale.y, 0f);
		pup.Tween(transform, 0.06f,
				  new TweenParms().Prop("localPosition", originalPlace - normal * 20f)
					  .Ease(EaseType.EaseOutQuad)
					  .OnComplete(disappearTouched2), "disappear");
	    // Runs alongside the push, starting just after it, and shrinks the block to a fifth of its
	    // size.
	    pup.Tween(transform, 0.12f,
	              new TweenParms().Prop("localScale", new Vector3(0.2f * scale.x, 0.2f * scale.y, 1f))
                      .Delay(0.05f)
	                  .Ease(EaseType.EaseInCubic), "disappear2");
    }

	private void disappearTouched2(TweenEvent p_callbackData)
	{
		pup.Tween(transform, 0.08f,
				  new TweenParms().Prop("localPosition", originalPlace)
					  .Ease(EaseType.EaseInQuad), "disappear");
	}

	/// <summary>
	/// Gives the bonus.
	/// </summary>
	public void GiveBonus(MainChar mainChar)
	{
		mainChar.addSkills(200);

		GameMaster.helper.currentBonus = null;
        var powerList =
                new List<string>
               {
                   "ReverseMagnet",
                   "SuperToto",
                   "Tomb",
               "Seeker",
               "Bleeding",
               "Magnet",
               "Bundle",
                   "Bomb",
                   "Aura",
               "PiggyBank",
                   "StealingCross"
               };

		// AI characters never draw Bundle; then each power whose itemSwitch value is false is
		// dropped.
		if (mainChar.isAI)
			powerList.Remove("Bundle");

		foreach (var switchedOn in GameMaster.mainStats.itemSwitch)
		{
			if (!switchedOn.Value)
			{
				powerList.Remove(switchedOn.Key);
			}
		}

		//Lowering the chances of having the same power twice in a row
		if (lastPower != string.Empty && powerList.Count > 3)
		{
			powerList.Remove(lastPower);
		}

		//Lowering the chance of having the same power as another player earlier
		var curr = mainChar.lastPower;

		if (powerList.Contains(curr) && powerList.Count > 3)
		{
			powerList.Remove(curr);
		}
		
		var advantage = mainChar.calculateAdvantage();
		
		//Point dependent
		var result = (powerList.Count - powerList.Count * 0.15f) * 0.5f + advantage * powerList.Count * 0.1f;

		if (Master.eventMode)
		{
			result += Random.Range(0.2f,0.8f);
		}

		// The target index is 42.5% of the list plus 10% of the list per unit of advantage: with 9
		// powers and advantage 0 it is (9 - 1.35) * 0.5 = 3.825, and the clamp caps it at 9 * 0.8
		// = 7.2.
		result = Mathf.Clamp(result, 0, powerList.Count * 0.8f);

		float extraStuff = 0;
		// A roll of 2.5% or less adds a boost and cuts team luck by 30%. Otherwise the boost comes
		// when the roll falls below luck minus 0.12, which resets luck to 0. The boost is 0.1875
		// to 0.75 times the list length.
		var randome = Random.value;

		//super luck
		if (randome <= 0.025f)
		{
			Debug.Log("SUPER LUCKY BASTARD, as a reward, you get an awesome power-up!");
			extraStuff = powerList.Count * 0.75f * (0.25f + Random.value * 0.75f);
			mainChar.myTeam.playerStats.luck *= 0.7f;
		}
		else if (randome < mainChar.myTeam.playerStats.luck - 0.12f)
		{
			extraStuff = powerList.Count * 0.75f * (0.25f + Random.value * 0.75f);
			Debug.Log("AWESOME SAUCE!!! It's finaly your lucky power-up! It was about darn time right? " + randome + " < " + mainChar.myTeam.playerStats.luck + " - 0.12f Add Luck:" + extraStuff);
			mainChar.myTeam.playerStats.luck = 0;
		}

		// The spread narrows and the precision rises as |advantage| grows, which pulls draws
		// toward the target; with 9 powers and advantage 0, range is 5.7 and precision 2. The
		// clamp in aimFor keeps selected a valid index.
		var range = powerList.Count * 0.52f + 1.02f - 0.5f * Mathf.Abs(advantage);
		var selected = Mathf.RoundToInt(aimFor(result + extraStuff, range, (int)(2.6f + Mathf.Abs(advantage) * 1.1f), 0, powerList.Count - 1));
		
		// The picker's luck grows more the lower its index, scaled by half the team count; every
		// other character gains as if it had drawn index 0.
		var luckFactor = 0.5f * PlayerManager.teams.Count;
		mainChar.myTeam.playerStats.luck += (0.06f + 0.04f * advantage) * (powerList.Count - selected) * luckFactor * 0.1f;

		//If you're not the winner, you should get a luck bonus
		int i = PlayerManager.allChars.Length;
		while (i-- > 0)
		{
			var otherChar = PlayerManager.allChars[i];
			if (otherChar != mainChar)
			{
				otherChar.myTeam.playerStats.luck += (0.06f + 0.04f * otherChar.calculateAdvantage()) * powerList.Count * luckFactor * 0.1f;
			}
		}

		lastPower = powerList[selected];

		// Goat modes always award a Bomb, whatever was drawn.
		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
		{
			lastPower = "Bomb";
		}
		
		// With more than 3 powers, repeated StealingCross picks are thinned: each kept one adds 2
		// to a session counter, and the keep chance is 1 minus 0.25 times that counter. Starting
		// from 0, the first is kept, the next half the time, and from 4 on every draw moves 1 to 3
		// slots lower. ReverseMagnet uses 0.15 and moves higher.
		if (powerList.Count > 3)
		{
			if (lastPower == "StealingCross")
			{
				if (Random.value > FPI.sessionStats.stealingCross * 0.25f)
				{
					FPI.sessionStats.stealingCross += 2;
				}
				else
				{
					lastPower = powerList[Mathf.Max(0, selected - Random.Range(1, 4))];
				}
			}
			else if (lastPower == "ReverseMagnet")
			{
				if (Random.value > FPI.sessionStats.magnets * 0.15f)
				{
					FPI.sessionStats.magnets += 2;
				}
				else
				{
					lastPower = powerList[Mathf.Min(powerList.Count - 1, selected + Random.Range(1, 4))];
				}
			}
			else if (lastPower == "PiggyBank" && (mainChar.myTeam.ingamePoints > FPI.sessionStats.numPointsToGet - 500))
			{
				// A PiggyBank for a team within 500 points of the target is jittered and then
				// truncated; from 4, a result of 2.8 becomes 2 and 5.4 becomes 5.
				lastPower = powerList[(int)Mathf.Clamp((selected + Random.Range(-1.5f, 1.5f)), 0, powerList.Count - 1)];
			}
		}


		MakePower(lastPower, mainChar);

		// On an initial block, startPower and GoatCarrierChanged are announced after the power is
		// made.
		if (initing)
		{
			GameMaster.caller.Call("startPower");
			GameMaster.caller.Call("GoatCarrierChanged");
		}
		
		GameMaster.helper.beginNewPowerup();

		AudioController.Play("PowerUp Block Default");
	}

	/// <summary>
	/// Draws a value in [0,1), shrinks it by precision factors each in [0.7,1], scales it by range,
	/// flips the sign half the time and adds center, so higher precision keeps results nearer
	/// center. For example, center 3.825 and range 5.7 span about -1.9 to 9.5 before the clamp to
	/// [min, max].
	/// </summary>
	public float aimFor(float center, float range, int precision = 4, float min = -100000, float max = 100000)
	{
		var result = Random.value;

		while (precision-- > 0)
		{
			var rand = 0.7f + Random.value * 0.3f;
			result *= rand;
		}

		result *= range;

		if (Random.value > 0.5f)
		{
			result *= -1;
		}

		result += center;

		result = Mathf.Clamp(result, min, max);

		return result;
	}
	#region Effects

	/// <summary>
	/// Makes a power out of the bonus.
	/// </summary>
	/// <param name='p'>
	/// P.
	/// </param>
	private void MakePower(string p, MainChar mainChar)
	{
		// Recorded on the character so that its next draw can avoid this power.
		mainChar.lastPower = p;

		//If the power is seeker init the seeker
		if (p == "Seeker")
		{
			// Seeker attaches to the picker at once and only starts its effect 20 delay units
			// later.
			mainChar.stopEffect(string.Empty);
			var go = Pooled.instantiate("seeker");
			var pos = transform.position;

			pos.z -= 15;
			go.transform.position = pos;
			var power = go.GetComponent<Seeker>();
			power.myMaster = mainChar;
			power.init2();
			power.stopMeInitFlashAndStuff();
			mainChar.receiveSeeker(power);
			power.GetComponent<Puppet>().WaitToDo(() =>
			{
				power.initForGood();
				mainChar.startEffect(p);
			}, 20);
		}
		else if (p == "Bleeding" || p == "ReverseMagnet")
		{
			// Bleeding and ReverseMagnet pop a hat on every character outside the picker's team,
			// and the picker is stored in MainChar.curser.
			int c = PlayerManager.allChars.Length;
			while (c-- > 0)
			{
				var mc = PlayerManager.allChars[c];
				if (mc.myTeam != mainChar.myTeam)
				{
					popHat(p, mc);
				}

				MainChar.curser = mainChar;
			}
		}
		else
		{
			popHat(p, mainChar);
		}

		// Every branch then consumes the block.
		disappear();
	}

	private void popHat(string p, MainChar mainChar)
	{
		mainChar.stopEffect(string.Empty);

		GameObject go;

		// Goat modes use the bomb prefab and attach after 1 delay unit instead of 20.
		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
		{
			go = Pooled.instantiate("powerupBomb");
		}
		else
		{
			go = Pooled.instantiate("powerup");
		}

		// Spawns just behind the block in z.
		var pos = transform.position;
		pos.z += 0.1f;
		go.transform.position = pos;
		var power = go.GetComponent<Powerup>();
		power.myMaster = mainChar;
		power.type = p;
		power.diff = mainChar.getDiff();

		power.init2();
		power.stopMeInitFlashAndStuff();
		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
		{
			power.GetComponent<Puppet>().WaitToDo(() => { popHat2(mainChar, power); }, 1);
		}
		else
		{
			power.GetComponent<Puppet>().WaitToDo(() => { popHat2(mainChar, power); }, 20);
		}
	}

	private void popHat2(MainChar mainChar, Powerup power)
	{
		var type = power.type;
		// Aura follows the body and other powers follow the top of the head; a character in a
		// bubble has the power follow the bubble and acquires it right away.
		if (type == "Aura")
		{
			if (mainChar.myBubble == null)
			{
				power.beginFollow(mainChar.transform, true);
			}
			else
			{
				power.beginFollow(mainChar.myBubble.transform, true);
				mainChar.acquireAPowerup(power);
			}
		}
		else
		{
			if (mainChar.myBubble == null)
			{
				power.beginFollow(mainChar.topOfHead, true);
			}
			else
			{
				power.beginFollow(mainChar.myBubble.transform, true);
				mainChar.acquireAPowerup(power);
			}
		}

		power.initForGood();

		// PiggyBank is acquired only through the bubble branch above.
		if (type != "PiggyBank")
			mainChar.acquireAPowerup(power);
	}


	/// <summary>
	/// Disappear.
	/// </summary>
	protected void disappear()
	{
		explodeInParticles();
		disappearSubtle();
	}

	#endregion

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void init()
	{
		// Must run before init2, which reads these cached children, the collider and the Puppet;
		// the child names are fixed.
		spark = transform.FindChild("spark").GetComponent<tk2dSprite>();
		shine = transform.FindChild("shine").GetComponent<tk2dSpriteAnimator>();

		spawnBG = transform.FindChild("bgAppear").GetComponent<tk2dSlicedSprite>();
		head = transform.FindChild("center").GetComponent<tk2dSprite>();
        frame = transform.FindChild("frame").GetComponent<tk2dSlicedSprite>();
        bg = transform.FindChild("bg").GetComponent<tk2dSlicedSprite>();
        parts = GetComponentInChildren<ParticleSystem>();

        pool = GetComponent<Pooled>();

        pup = GetComponent<Puppet>();

		myIder = GetComponent<AIPathNode>();

        col = collider as BoxCollider;
        // The original collider size that init2 compares against.
        origSize = col.size;

        // Loops forever on FixedUpdate and is kept alive after each cycle, so OnEnable and
        // OnDisable can play and pause it.
        timeline = new Sequence(new SequenceParms().UpdateType(UpdateType.FixedUpdate)
.Loops(-1, LoopType.Restart));
        timeline.autoKillOnComplete = false;
        // Non-bomb blocks cycle bg through four colors over 0.9 seconds; bomb blocks stay flat
        // gray with an empty sequence.
        if (!inBomb)
        {
            bg.color = new Color(0.89f, 0.23f, 0.23f);
            timeline.Append(HOTween.To(bg, 0.2f, new TweenParms().Prop("color", new Color(0.88f, 0.88f, 0.23f)).Ease(EaseType.Linear)));
            timeline.Append(HOTween.To(bg, 0.2f, new TweenParms().Prop("color", new Color(0.23f, 0.89f, 0.23f)).Ease(EaseType.Linear)));
            timeline.Append(HOTween.To(bg, 0.25f, new TweenParms().Prop("color", new Color(0.23f, 0.23f, 0.89f)).Ease(EaseType.Linear)));
            timeline.Append(HOTween.To(bg, 0.25f, new TweenParms().Prop("color", new Color(0.89f, 0.23f, 0.23f)).Ease(EaseType.Linear)));
        }
        else
        {
            bg.color = new Color(34f / 255f, 34f / 255f, 34f / 255f);
        }
	}
	
	/// <summary>
	/// Resets the scale and the gray background without rebuilding anything.
	/// </summary>
	public void similiInit()
	{
        transform.localScale = Vector3.one;
        bg.color = new Color(34f / 255f, 34f / 255f, 34f / 255f);
	}

	private void OnEnable()
	{
		if (timeline != null)
		{
			timeline.Play();
		}
	}

	private void OnDisable()
	{
		if (timeline != null)
		{
			timeline.Pause();
		}
	}

	/// <summary>
	/// Frees the target slot for a new block before this block goes back to its pool.
	/// </summary>
	internal void disappearSubtle()
	{
		BonusTarget.MakeAvailable(myBlock);
		
		removeChildPlatformers();
		pool.pool();
	}
	#endregion
}
