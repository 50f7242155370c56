using System;
using UnityEngine;
using Xunit;

// P5-P7, P9: the goat, its carrier's shield pop, hits between players, power boxes; in a "Goat Chase" level.
public class GoatTests
{
	// player 1 in a Goat Chase level with the goat's prefabs, the HUD's goat pin and the cameo list ("Goat" carried)
	static MainChar GoatLevel(Vector3 pos)
	{
		MainChar mc = Players.Player(pos, 1, "Goat Chase");
		// Every static a goat test touches is reset here, so no test inherits the goat or its
		// carrier from another.
		AIPathNode.reset();                                             // as GameMaster.startLevel does
		GameObject stats = World.Make("_stats", null, typeof(GameStats), typeof(ProgressionStats));   // a fresh profile
		(Master.stats = stats.GetComponent<GameStats>()).progressionStats = stats.GetComponent<ProgressionStats>();
		FPI.currentCameo = new CameoCollection().findCameo("Goat");
		FPI.currentInfo = new LevelInfo("level_01_toto", "Toto", new int[3], "k");
		FPI.firstTimeGoat = false;
		FollowingGoat.instance = null;
		World.Set(typeof(FollowingGoatTeam), "inst", null);
		MainChar.theOneWithTheGoat = null;
		UnityEngine.Host.Build(() => World.Make("goatPin", null, typeof(Puppet), typeof(GoatPin)));
		// Set through reflection, to an instance built from an asset.
		World.Set(typeof(CameoList), "inst", UnityEngine.Host.Asset("cameoList", g => g.AddComponent<CameoList>()).GetComponent<CameoList>());
		tk2dSpriteAnimation goatAnims = World.Make("Goat", null, typeof(tk2dSpriteAnimation)).GetComponent<tk2dSpriteAnimation>();
		// One "idle" clip with one empty frame, for the goat's animator.
		goatAnims.clips = new[] { new tk2dSpriteAnimationClip { name = "idle", frames = new[] { new tk2dSpriteAnimationFrame() } } };
		CameoList.inst.anims = new[] { goatAnims };
		Players.Prefab("GoatFollower", typeof(tk2dSpriteAnimator), typeof(FollowingGoat));
		Players.Prefab("simplePts", typeof(GamePopup));
		Players.Prefab("Coin", typeof(Rigidbody), typeof(SphereCollider), typeof(AIidentifier), typeof(PointsOrb));
		UnityEngine.Host.RegisterResource("SlashDash", UnityEngine.Host.Asset("SlashDash", g =>
		{
			g.AddComponent<Pooled>(); g.AddComponent<Puppet>(); g.AddComponent<tk2dSprite>(); g.AddComponent<tk2dSpriteAnimator>(); g.AddComponent<SphereCollider>();
			g.AddComponent<ColliderContainer>().setMediator(g.AddComponent<SlashDash>());
			// The container must be set to receive, or its mediator hears no trigger.
			World.Set(g.GetComponent<ColliderContainer>(), "receiveSignal", true);
		}));
		foreach (string p in new[] { "particles/totoParticles", "particles/dust/dustParticle_1", "particles/dust/dustParticle_2", "particles/dust/dustParticle_3", "particles/dust/dustParticle_4", "particles/dust/dustParticle_5" })
			UnityEngine.Host.RegisterResource(p, UnityEngine.Host.Asset(p, g => { g.AddComponent<Pooled>(); g.AddComponent<Puppet>(); g.AddComponent<NormalParticleExplosion>(); }));
		return mc;
	}

	// the level's goat orb: the goat falls into it, then waits for a player
	static GameObject Orb(Vector3 pos)
	{
		GameObject orb = null;
		UnityEngine.Host.Build(() =>
		{
			orb = World.Make("orb", null, typeof(Puppet), typeof(BoxCollider));
			orb.layer = LayerMask.NameToLayer("weakCollision");
			orb.transform.position = pos;
			World.Make("goatInside", orb.transform, typeof(Puppet), typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			orb.AddComponent<Orb>();
		});
		return orb;
	}

	static void Touch(MainChar mc, string container, Collider other)
	{
		mc.transform.FindChild(container).SendMessage("OnTriggerEnter", other);
	}

	// P7: a player touches the orb: the goat jumps onto the player's head, the carrier scores on pickup and then
	// every half second, the pin shows over the carrier's ranking slot
	[Fact]
	public void P7_PlayerTakesTheGoatFromTheOrbAndScoresWhileCarrying()
	{
		MainChar mc = GoatLevel(new Vector3(300, -500, 136));
		GameObject orb = Orb(new Vector3(360, -500, 136));
		World.Frames(100);
		Touch(mc, "weakCollision", orb.collider);
		World.Frames(1);
		// A destroyed Unity object converts to false.
		Assert.False(orb);
		Assert.Same(mc, MainChar.theOneWithTheGoat);
		FollowingGoat goat = FollowingGoat.instance;
		Assert.Same(mc, goat.myMaster);
		int pts = mc.points;
		// 150 comes from the pickup alone.
		Assert.Equal(150, pts);
		Players.Land(mc, GameObject.Find("ground"));
		World.Frames(60);
		// The goat's x matches the carrier's to one decimal.
		Assert.Equal(mc.transform.position.x, goat.transform.position.x, 1);
		// At least 20 more points after 60 frames of carrying.
		Assert.True(mc.points >= pts + 20);
		Assert.Same(mc.myTeam.myAvatar.transform, GoatPin.inst.transform.parent);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// P6: a dashing player's attack trigger meets the goat carrier's weak trigger: the carrier answers, is knocked away
	// stunned and spills half its goat points as coins, the hitter takes the goat
	[Fact]
	public void P6_DashIntoTheCarrierTakesTheGoatAndSpillsCoins()
	{
		MainChar carrier = GoatLevel(new Vector3(300, -500, 136));
		MainChar hitter = Players.Player(new Vector3(500, -500, 136), 2);
		GameObject orb = Orb(new Vector3(360, -500, 136));
		World.Frames(100);
		Touch(carrier, "weakCollision", orb.collider);
		World.Frames(30);
		// The hitter's attack child touches the carrier's weak collider.
		Touch(hitter, "attackCollision", carrier.transform.FindChild("weakCollision").collider);
		World.Frames(1);
		Assert.Same(hitter, MainChar.theOneWithTheGoat);
		Assert.Same(hitter, FollowingGoat.instance.myMaster);
		Assert.True(carrier.stunned);
		Assert.False(carrier.hasTheGoat);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<PointsOrb>());
		Assert.Empty(UnityEngine.Host.errors);
	}

	// P5: the goat carrier presses X: a shield pops around it; its trigger meets another player's weak trigger,
	// who is stunned and thrown away
	[Fact]
	public void P5_CarrierPopsItsShieldAndExpelsAPlayer()
	{
		MainChar carrier = GoatLevel(new Vector3(300, -500, 136));
		MainChar victim = Players.Player(new Vector3(340, -500, 136), 2);
		GameObject orb = Orb(new Vector3(300, -500, 136));
		World.Frames(100);
		Touch(carrier, "weakCollision", orb.collider);
		World.Frames(30);
		// Button 2 is held for a single frame.
		Input.SetKey(KeyCode.Joystick1Button2, true);
		World.Frames(1);
		Input.SetKey(KeyCode.Joystick1Button2, false);
		SlashDash shield = UnityEngine.Object.FindObjectOfType<SlashDash>();
		Assert.Same(carrier, shield.myMaster);
		Assert.False(shield.initial);
		Assert.True(shield.collider.enabled);
		float x = victim.transform.position.x;
		shield.SendMessage("OnTriggerEnter", victim.transform.FindChild("weakCollision").collider);
		World.Frames(10);
		Assert.True(victim.stunned);
		// The victim, right of the carrier, is thrown more than 20 units further right.
		Assert.True(victim.transform.position.x > x + 20);
		Assert.Same(carrier, MainChar.theOneWithTheGoat);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// the power a new box gives the player, past the weighted pick
	static Powerup Pop(string power, MainChar mc)
	{
		GameMaster.helper.spawnBonus();
		// Calls the private MakePower with the given power, skipping the weighted pick; spawnBonus
		// first so that currentBonus exists.
		typeof(BonusBlock).GetMethod("MakePower", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.Invoke(GameMaster.helper.currentBonus.GetComponent<BonusBlock>(), new object[] { power, mc });
		// Null if no hat of that type exists.
		return Array.Find(UnityEngine.Object.FindObjectsOfType<Powerup>(), p => p.type == power);
	}

	// P9: GameHelper drops a power box on a BonusTarget; a player dashes into it: it picks one of the powers the session
	// switches on (Magnet only here) or no switch turns off, as a hat that jumps onto the player's head and starts its
	// effect, stopped when its time is up
	[Fact]
	public void P9_DashIntoAPowerBoxGivesAHatWhoseEffectStarts()
	{
		MainChar mc = GoatLevel(new Vector3(300, -500, 136));
		GameMaster.mainStats = FPI.sessionStats;
		// The keys are copied first, so the writes happen outside the dictionary's own
		// enumeration.
		foreach (string k in new System.Collections.Generic.List<string>(FPI.sessionStats.itemSwitch.Keys)) FPI.sessionStats.itemSwitch[k] = k == "Magnet";
		// A static helper; it is set back to null at the end of the test.
		GameMaster.helper = new GameHelper(null);
		MainChar.theOneWithTheMagnet = null;
		UnityEngine.Host.RegisterResource("PowerBox", UnityEngine.Host.Asset("PowerBox", g =>
		{
			g.AddComponent<Pooled>(); g.AddComponent<Puppet>(); g.AddComponent<BoxCollider>().size = new Vector3(40, 40, 40); g.AddComponent<AIPathNode>();
			foreach (string n in new[] { "spark", "shine", "center" }) World.Make(n, g.transform, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			foreach (string n in new[] { "bgAppear", "frame", "bg" }) World.Make(n, g.transform, typeof(tk2dSlicedSprite));
			g.AddComponent<BonusBlock>();
		}));
		Players.Prefab("powerup", typeof(tk2dSpriteAnimator), typeof(BlinkingFlashInvisible), typeof(Powerup));
		Players.Prefab("powerupPop");
		Players.Prefab("drill", typeof(tk2dSpriteAnimator), typeof(Drill));
		UnityEngine.Host.RegisterResource("MainChars/MainChar", UnityEngine.Host.Asset("MainChar", g => Players.Toto(g)));
		UnityEngine.Host.Build(() =>
		{
			Transform cube = World.Make("Bonus_Cube", null, typeof(MeshRenderer), typeof(tk2dSprite), typeof(BonusTarget)).transform;
			cube.position = new Vector3(420, -525, 136);
			// Scaled to a 60-unit target below the player.
			cube.localScale = new Vector3(60, 60, 1);
		});
		World.Frames(1);
		GameMaster.helper.spawnBonus();
		GameObject box = GameMaster.helper.currentBonus;
		World.Frames(30);
		// Right on the stick with button 2 held for two frames makes the dash; Players.Hit then
		// brings it into the box.
		Input.SetAxis("Joy1X", 1f);
		Input.SetKey(KeyCode.Joystick1Button2, true);
		World.Frames(2);
		Input.SetKey(KeyCode.Joystick1Button2, false);
		Input.SetAxis("Joy1X", 0f);
		Players.Hit(mc, box);
		World.Frames(120);
		Assert.Null(GameMaster.helper.currentBonus);
		string power = mc.lastPower;
		Assert.Contains(power, new[] { "Magnet", "Tomb", "Bundle" });   // no switch turns the last two off
		Assert.Equal(power, mc.myPowerup.type);
		Assert.True(mc.myPowerup.effectStarted);
		Assert.Equal(mc.topOfHead.position.x, mc.myPowerup.transform.position.x, 1);
		Assert.True(power == "Magnet" ? MainChar.theOneWithTheMagnet == mc : World.Get<bool>(mc, power == "Tomb" ? "isPowerGhost" : "isBundled"));
		World.Frames(840);                                              // the effect's time is up: the master stops it
		Assert.Null(mc.myPowerup);
		Assert.False(power == "Magnet" ? MainChar.theOneWithTheMagnet == mc : World.Get<bool>(mc, power == "Tomb" ? "isPowerGhost" : "isBundled"));

		// a PiggyBank, the one hat its master does not wear as his power, pours its coins onto him by itself, then goes back to the pool
		Powerup piggy = Pop("PiggyBank", mc);
		World.Frames(60);
		Assert.True(piggy.effectStarted);
		Assert.Null(mc.myPowerup);
		World.Frames(60);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<PointsOrb>());
		Assert.True(piggy.GetComponent<Pooled>().pooled);

		// a StealingCross blasts when its time is up: the other team's player in the blast loses points to its master
		MainChar victim = Players.Player(new Vector3(500, -500, 136), 2, "Goat Chase");
		victim.points = 500;
		// The baseline; only the gain from this blast is compared.
		int stolen = mc.stolenPoints;
		Players.Prefab("stealingExplosion", typeof(SphereCollider), typeof(StealingMegaBoom)).layer = LayerMask.NameToLayer("attackCollision");
		World.Make("bg", Players.Prefab("explosionArea", typeof(FrostArea)).transform, typeof(tk2dSprite), typeof(BlinkingFlashInvisible));
		World.Make("shadow", Players.Prefab("ElectricCube", typeof(BlinkingFlashInvisible), typeof(ElectricCube)).transform, typeof(tk2dSprite));
		Pop("StealingCross", mc);
		StealingMegaBoom blast = null;
		// Polls up to 700 frames for the blast; if none comes, blast stays null and Touch throws.
		for (int i = 0; i < 700 && blast == null; i++) { World.Frames(1); blast = UnityEngine.Object.FindObjectOfType<StealingMegaBoom>(); }
		Touch(victim, "weakCollision", blast.collider);
		World.Frames(2);
		Assert.True(victim.points < 500);
		// Every point the victim lost goes to the hat's master.
		Assert.Equal(500 - victim.points, mc.stolenPoints - stolen);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<ElectricCube>());
		Assert.Empty(UnityEngine.Host.errors);
		// Reached only when every assert passes.
		GameMaster.helper = null;
	}
}
