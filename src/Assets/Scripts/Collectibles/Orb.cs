/*
 * An orb holds a goat sprite that drops into place when the orb spawns; when the main character
 * touches the orb, a follower goat is spawned and handed to that character. Awake subscribes to
 * "ready", lifts the goat sprite and defers the fall intro, choosing the underwater variant on one
 * level. The fall tween ends in goatLand or goatLandUnderwater, which squash the sprite, shake the
 * camera and spawn particles, then return the goat to idle. Collecting spawns a follower only
 * while FollowingGoat.instance is null, then destroys the orb and calls "startPower".
 */
using UnityEngine;
using Holoville.HOTween;

public class Orb : BasicCollectible
{
	/// <summary>
	/// Pool key used by collect; Awake switches it to the underwater follower on the underwater
	/// level.
	/// </summary>
	public string goatToInstantiate = "GoatFollower";
	/// <summary>
	/// Recomputed from the carry definition when the fall intro starts, then copied onto the
	/// spawned follower and used to pick the steal sound.
	/// </summary>
	public bool isGoat = true;
	
	private Transform goat;
	private Puppet goatPup;
	private tk2dSprite goatSpr;
	
	private tk2dSpriteAnimator goatAnimator;
	/// <summary>
	/// Saved before the fall, because the tween drives localPosition to zero including z; goatLand
	/// restores it.
	/// </summary>
	private float goatLocationZ;
	/// <summary>
	/// Copied from the current cameo; true means the land clip returns to idle on completion, false
	/// means a tweened squash and a timed switch to idle.
	/// </summary>
	private bool fullyAnimated;
	
	//////////////////////////////////////////////////
	//Called when instantiated
	//////////////////////////////////////////////////
	public virtual void Awake() 
	{
		GameMaster.caller.Listen("ready", onReady);
		goat = transform.FindChild("goatInside");
		goatPup = goat.GetComponent<Puppet>();
		// The fall tween brings localPosition back to zero, so this 630 lift is the drop height.
		goat.localPosition += new Vector3(0f,630f,0f);
		goatSpr = goat.GetComponent<tk2dSprite>();
		
		goatAnimator = goat.GetComponent<tk2dSpriteAnimator>();
		goatAnimator.Play("fall");
		
		fullyAnimated = FPI.currentCameo.fullyAnimated;
		if(FPI.currentInfo.systemName != "level_05_underwater")
		{
			goatPup.WaitToDo(startFallIntro, 15, null, 0, false); //otherwise, the animator freezes at its initial state
		}
		else
		{
			// On the underwater level the follower and the tweened landing are forced whatever the
			// cameo says.
			goatToInstantiate = "GoatFollowerUnderwater";
			fullyAnimated = false;
			goatPup.WaitToDo(startFallIntroUnderWater, 15, null, 0, false); //otherwise, the animator freezes at its initial state
		}
	}
	
	//////////////////////////////////////////////////
	//Called as the goat is falling into the StartBubble
	//////////////////////////////////////////////////
	private void startFallIntro()
	{
		string newGoatDef = FPI.GetCarryDefinition(true);
		
		// Decided before any renaming of the definition.
		isGoat = isitGoat(newGoatDef);
		
		goatAnimator.Library = CameoList.inst.findAnimation(newGoatDef);
		goatAnimator.Play("fall");
		goatLocationZ = goat.localPosition.z;
		// Both tweens last 1.175s, so stretch and fall end together; only the position tween calls
		// goatLand.
		goatPup.Tween(goat, 1.175f , new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInQuad).OnComplete(goatLand), "goatArrival");
		// Stretches to 0.9 by 1.2 while keeping the current z scale.
		goatPup.Tween(goatSpr, 1.175f ,new TweenParms().Prop("scale", new Vector3(0.9f,1.2f,goatSpr.scale.z)).Ease(EaseType.EaseOutQuad), "goatStreching");
	}
	
	//////////////////////////////////////////////////
	//Called as the goat is falling into the StartBubbleCounterPart
	//////////////////////////////////////////////////
	private void startFallIntroUnderWater()
	{
		string newGoatDef = FPI.GetCarryDefinition(true);
		
		isGoat = isitGoat(newGoatDef);
		// Applied after isitGoat; "GoatUnderwater" is in the goat list too, so isGoat is the same
		// either way.
		if(newGoatDef == "Goat") newGoatDef = "GoatUnderwater";
		
		goatAnimator.Library = CameoList.inst.findAnimation(newGoatDef);
		goatAnimator.Play("fall");
		goatLocationZ = goat.localPosition.z;
		goatPup.Tween(goat, 1.175f , new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInSine).OnComplete(goatLandUnderwater), "goatArrival");
		goatPup.Tween(goatSpr, 1.175f ,new TweenParms().Prop("scale", new Vector3(0.9f,1.2f,goatSpr.scale.z)).Ease(EaseType.EaseOutQuad), "goatStreching");
	}
	
	//////////////////////////////////////////////////
	//Checks whether the passed definition is a goat
	//one or another
	//////////////////////////////////////////////////
	public static bool isitGoat(string def)
	{
		// Exact, case-sensitive matches; any other string returns false.
		return   def == "Goat" 
			|| def == "SpaceGoat" 
			|| def == "Escape Goat" 
			|| def == "Goat Simulator" 
			|| def == "Uay Chivo" 
			|| def == "GoatBomb" 
			|| def == "GoatUnderwater"
			;
	}

	//////////////////////////////////////////////////
	//Called as the goat reaches the ground
	//////////////////////////////////////////////////
	private void goatLand()
	{
		// Snaps to the rest point with the saved z, since the tween ended at z zero.
		goat.localPosition = new Vector3(0f, 0f, goatLocationZ);
		goatAnimator.Play("land");
		
		if(!fullyAnimated)
		{
			// Squashes to 1.35 by 0.7 in 0.035s, then goatLandingReturnToNormalStretch springs it
			// back; the named wait switches to idle independently.
			goatPup.Tween(goatSpr, 0.035f ,new TweenParms().Prop("scale", new Vector3(1.35f,0.7f,goatSpr.scale.z)).Ease(EaseType.EaseOutQuad).OnComplete(goatLandingReturnToNormalStretch), "goatLanding");
			goatPup.WaitToDo(goatLandingReturnToIdle, 6, "goatReturnToIdleNotFullyAnimated", 0, true);
		}
		else
		{
			// The land clip supplies its own squash here, so scale is reset and idle waits for the
			// clip to finish.
			goatSpr.scale = Vector3.one;
			goatAnimator.AnimationCompleted = getBackToIdle;
		}
		
		
		GameMaster.camShaker.shock(10,3,3,8,0.5f, 0);
		
		GameMaster.caller.Call("SmallCamShake");
		// Integer Random.Range excludes the maximum, so rnd is 1 to 5, choosing one of five dust
		// prefabs.
		int rnd = Random.Range(1,6);
		Pooled.instantiate("particles/dust/dustParticle_"+rnd).GetComponent<NormalParticleExplosion>().explode(transform.position + new Vector3(0f,0f,-10));
		
		AudioController.Play("Dash_Impact");
	}

	//////////////////////////////////////////////////
	//Underwater landing: hides the intro bubble and
	//emits bubble particles instead of dust
	//////////////////////////////////////////////////
	private void goatLandUnderwater()
	{
		goat.FindChild("bubbleIntro").gameObject.SetActive(false);
		// This landing always uses the tweened squash; fullyAnimated is not consulted.
		goatPup.Tween(goatSpr, 0.035f ,new TweenParms().Prop("scale", new Vector3(1.35f,0.7f,goatSpr.scale.z)).Ease(EaseType.EaseOutQuad).OnComplete(goatLandingReturnToNormalStretch), "goatLanding");
		goatPup.WaitToDo(goatLandingReturnToIdle,        6 , "goatReturnToIdleNotFullyAnimated", 0, true);
		
		GameMaster.camShaker.shock(20,4,4,8,0.5f, 0);
		
		Pooled.instantiate("particles/bubbles/bubbleParticle_introFall").GetComponent<NormalParticleExplosion>().explode(goat.position);
	}
	
	private void getBackToIdle(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		// Unhooked first so the handler runs once, for the land clip, and not for later clips.
		goatAnimator.AnimationCompleted = null;
		goatAnimator.Play("idle");
	}
	
	private void goatLandingReturnToNormalStretch()
	{
		// EaseOutBack with 1.88 overshoot makes the scale spring past one before settling; reuses
		// the "goatLanding" id.
		goatPup.Tween(goatSpr, 0.55f , new TweenParms().Prop("scale", Vector3.one).Ease(EaseType.EaseOutBack, 1.88f), "goatLanding");
	}

	private void goatLandingReturnToIdle()
	{
		goatAnimator.Play("idle");
	}
	
	//////////////////////////////////////////////////
	//Called after GameMaster has been initialized
	//Destroys itself on incompatible game modes
	//////////////////////////////////////////////////
	protected virtual void onReady()
	{
		// Exact mode-name matches; the orb is removed only after GameMaster signals ready.
		if(FPI.sessionStats.currentMode      == "Collector" 
		|| FPI.sessionStats.currentMode      == "Explosive Goat" 
		|| FPI.sessionStats.currentMode      == "Team Explosive Goat" 
		|| FPI.sessionStats.currentMode      == "Team Explosive Goat"
		)
		{
			Destroy(gameObject);
		}
		
	}
	
	//////////////////////////////////////////////////
	//Called when collided with Anne
	//////////////////////////////////////////////////
	protected virtual void weakCollision(CollisionInfo inf)
	{
		// Unless this collision was already a reply, the toucher is sent attackCollision flagged
		// as answering, so the reply does not echo back.
		collect(inf.toucher);
		if(!inf.answering)
			inf.toucher.SendMessage("attackCollision",new CollisionInfo(this, colIdentity, true), SendMessageOptions.DontRequireReceiver);
	}

	//////////////////////////////////////////////////
	//Called when collected by Anne
	//Instantiates goats, changes Anne's definition
	//and destroys itself
	//////////////////////////////////////////////////
	protected override void collect(MonoBehaviour toucher)
	{
		// The toucher must be a MainChar, or the cast throws.
		MainChar mainChar = (MainChar)toucher;
		// Counted even when collect returns early below because a follower already exists.
		mainChar.myTeam.playerStats.firstGoatGet ++;
		
		//Instantiate particles
		NormalParticleExplosion totoParticles1 = Pooled.instantiate("particles/totoParticles").GetComponent<NormalParticleExplosion>();
		NormalParticleExplosion totoParticles2 = Pooled.instantiate("particles/totoParticles").GetComponent<NormalParticleExplosion>();
		Pooled.instantiate("particles/totoParticles").GetComponent<NormalParticleExplosion>().explode(transform, new Vector3(0f,-20f,-40f), false);
		// The first burst gets four times the character's velocity, the second gets the plain
		// velocity.
		totoParticles1.explosionXForce = mainChar.vX*4f;
		totoParticles1.explosionYForce = mainChar.vY*4f;
		totoParticles2.explosionXForce = mainChar.vX;
		totoParticles2.explosionYForce = mainChar.vY;
		
		totoParticles1.explode(transform.position + new Vector3(0f,-20f,-40f));
		totoParticles2.explode(transform.position + new Vector3(0f,-20f,-40f));
		
		GameObject goatInstance;
		
		// One follower at a time: if one exists, the orb stays and nothing past the particles
		// happens.
		if(FollowingGoat.instance == null)
		{
			goatInstance = Pooled.instantiate(goatToInstantiate);
			goatInstance.GetComponent<FollowingGoat>().fake = false;
			// On the underwater level the plain goat definition is rewritten, so the follower
			// loads underwater animations.
			if(goatToInstantiate == "GoatFollowerUnderwater" && FPI.GetCarryDefinition(false) == "Goat") //If is goat
			{
				FPI.carryDefinition = "GoatUnderwater";
			}
			
			goatInstance.GetComponent<tk2dSpriteAnimator>().Library = CameoList.inst.findAnimation(FPI.carryDefinition);
			// Shows the first frame of the library's first clip immediately.
			goatInstance.GetComponent<FollowingGoat>().spr.SetSprite(goatInstance.GetComponent<tk2dSpriteAnimator>().Library.clips[0].GetFrame(0).spriteId);
		}
		else
		{
			return;
		}
	
		goatInstance.transform.position = transform.position;
		mainChar.AcquireGoat(goatInstance.GetComponent<FollowingGoat>());
		
		goatInstance.GetComponent<FollowingGoat>().isGoat = isGoat;
		
		
		//Cameo stuff
		string ca = FPI.currentCameo.sysName;
		
			if(isGoat)
			{
				AudioController.Play("Goat_Steal");
			}
			else
				AudioController.Play("GoatSteal_cameo");
		
		// Unity defers Destroy to the end of the frame, so the call below still runs.
		Destroy( gameObject ); //Then destroy yourself
		
		GameMaster.caller.Call("startPower");
	}
}
