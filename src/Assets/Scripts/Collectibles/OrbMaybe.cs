using UnityEngine;

public class OrbMaybe : Orb
{
	public static int goodOrb;
	private int myOrb;
	private bool isGood;
	public FollowingGoat followingGoatFake;
	
	//////////////////////////////////////////////////
	//Used to generate a unique ID for each orb
	//////////////////////////////////////////////////
	public static int numOrbs = 0;
	
	//////////////////////////////////////////////////
	//Called when instantiated
	//////////////////////////////////////////////////
	public override void Awake()
	{
		// Post-increment gives ids 0, 1, 2… in Awake order, matching the range chooseGoodOrb draws
		// from.
		myOrb = numOrbs ++;
		base.Awake();
		GameMaster.caller.Listen( "setGoodOrb", onSetGoodOrb );
		GameMaster.caller.Listen( "GoatCarrierChanged", onGoatFound );
		// Every orb starts deactivated and comes back only on "hideGoat2".
		destroyMe();
	}
	
	//////////////////////////////////////////////////
	//Called if the player already collected a goat
	//////////////////////////////////////////////////
	private void onGoatFound()
	{
		destroyMe();
	}
	
	//////////////////////////////////////////////////
	//Deactivates this orb and deactivates certain
	//listeners
	//////////////////////////////////////////////////
	private void destroyMe()
	{
		GameMaster.caller.CancelListen( "setGoodOrb", onSetGoodOrb );
		GameMaster.caller.CancelListen( "GoatCarrierChanged", onGoatFound );
		GameMaster.caller.Listen("hideGoat2", onGoatHidden);
		gameObject.SetActive(false);
	}

	//////////////////////////////////////////////////
	//Called when GameMaster changes the goodOrb
	//in order to reactivate this one if it was the
	//chosen one
	//////////////////////////////////////////////////
	private void onSetGoodOrb()
	{
		// Recomputed on each broadcast; exactly one orb matches while ids run from 0 to numOrbs-1.
		isGood = myOrb == goodOrb;
	}

	//////////////////////////////////////////////////
	//Called from GameMaster when a new goat level
	//starts
	//////////////////////////////////////////////////
	public static void chooseGoodOrb()
	{
		// The max is exclusive, so with 3 orbs this picks 0, 1 or 2. With none it returns 0.
		goodOrb = Random.Range(0, numOrbs);

		GameMaster.caller.Call("setGoodOrb");
	}
	
	//////////////////////////////////////////////////
	//Called when collected by Harry
	//Instantiates goats, changes Harry's definition
	//and destroys itself
	//////////////////////////////////////////////////
	protected override void collect(MonoBehaviour toucher)
	{
		MainChar mainChar = (MainChar)toucher;
		
		//Instantiate particles
		NormalParticleExplosion totoParticles1 = Pooled.instantiate("particles/totoParticles").GetComponent<NormalParticleExplosion>();
		NormalParticleExplosion totoParticles2 = Pooled.instantiate("particles/totoParticles").GetComponent<NormalParticleExplosion>();
		Pooled.instantiate("particles/totoParticles").GetComponent<NormalParticleExplosion>().explode(transform.FindChild("supportingToto"), new Vector3(0f,0f,-40f), false);
		totoParticles1.explosionXForce = mainChar.vX*4f;
		totoParticles1.explosionYForce = mainChar.vY*4f;
		totoParticles2.explosionXForce = mainChar.vX;
		totoParticles2.explosionYForce = mainChar.vY;
		
		totoParticles1.explode(transform.FindChild("supportingToto"), new Vector3(0f,0f,-40f), false);
		totoParticles2.explode(transform.FindChild("supportingToto"), new Vector3(0f,0f,-40f), false);

		
		
		GameObject goatInstance;
		
		// This checks the character's own goat, not the shared instance, so each character can
		// carry one follower, fake or real.
		if(mainChar.myGoat == null)
		{
			//If the current orb is the good one
			if(isGood)
			{
				goatInstance = Pooled.instantiate("GoatFollower");
				goatInstance.GetComponent<FollowingGoat>().fake = false;
				GameMaster.caller.Call("startPower");
			}
			else
			{
				// A fake follower gets its master set directly and does not trigger startPower.
				goatInstance = Pooled.instantiate("GoatFollowerFake");
				goatInstance.GetComponent<FollowingGoat>().myMaster = mainChar;
				goatInstance.GetComponent<FollowingGoat>().fake = true;
			}
		}
		else
		{
			return;
		}
		
		goatInstance.transform.position = transform.position;
		mainChar.AcquireGoat(goatInstance.GetComponent<FollowingGoat>());
		
		AudioController.Play("Goat_Steal");
		
		destroyMe();
	}
	
	private void onGoatHidden()
	{
		GameMaster.caller.CancelListen("hideGoat2", onGoatHidden);
		gameObject.SetActive(true);
		GameMaster.caller.Listen( "setGoodOrb", onSetGoodOrb );
		GameMaster.caller.Listen( "GoatCarrierChanged", onGoatFound );
		// Each orb woken by "hideGoat2" redraws goodOrb. The last draw wins, since setGoodOrb
		// updates every listening orb.
		chooseGoodOrb();
	}
}
