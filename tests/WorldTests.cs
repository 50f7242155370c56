/*
 * Exercises play objects, particle effects and level pieces in a scripted Unity world. Each test
 * resets shared state, registers small prefabs as resources and builds level objects inside
 * UnityEngine.Host.Build so they start as in a loaded scene. It then advances frames and checks
 * positions, pooling and what the scene holds. Fresh and Burst are the shared setup. The tests
 * that build a player through Players.Player do not call Fresh. Static values such as
 * MainChar.theOneWithTheMagnet, GameMaster.helper and FPI.sessionStats are set by the tests
 * themselves.
 */
using System;
using UnityEngine;
using Xunit;

// P8-P13 and L1-L10: play objects, effects and level gimmicks, started as the scene or their spawner starts them.
public class WorldTests
{
	// a clean world in play: fresh session bus, a 1-pixel-per-unit particle camera, a camera shaker
	static void Fresh(string mode = "Goat Chase")
	{
		// The host state and its error list are cleared first, so a previous test's objects or
		// errors cannot affect this one.
		UnityEngine.Host.Clear();
		UnityEngine.Host.errors.Clear();
		PuppetMaster.gameState = ActiveState.Play;
		// The caller field is nulled before Puppet.SetCaller reads GameMaster.caller, so the Play
		// state is bound to the caller read after the reset and not to one from an earlier test.
		World.Set(typeof(GameMaster), "_caller", null);
		Puppet.SetCaller(ActiveState.Play, GameMaster.caller);
		// The new SessionStats holds only the mode name; tests change it or set other fields
		// afterwards.
		FPI.sessionStats = new SessionStats { currentMode = mode };
		Players.Cam();
		GameMaster.camShaker = World.Make("GameplayCam", null, typeof(Shaker)).GetComponent<Shaker>();
	}

	// a pooled burst prefab: root with Pooled, Puppet and the explosion, one child particle of each kind
	static void Burst(string path, params Type[] kinds)
	{
		// The asset is named by the path with slashes turned to underscores. That name gives the
		// clone names looked up later, so particles/rocks yields particles_rocks(Clone).
		UnityEngine.Host.RegisterResource(path, UnityEngine.Host.Asset(path.Replace('/', '_'), go =>
		{
			go.AddComponent<Pooled>(); go.AddComponent<Puppet>(); go.AddComponent<NormalParticleExplosion>();
			// Child i starts at x 10 for even i and −10 for odd i, with y equal to i.
			for (int i = 0; i < kinds.Length; i++)
				World.Make("part" + i, go.transform, typeof(tk2dSprite), kinds[i]).transform.localPosition = new Vector3(i % 2 == 0 ? 10 : -10, i, 0);
		}));
	}

	/// <summary>
	/// Checks three things about a burst: each part moves away from the point it is fired at, the
	/// burst goes back to the pool after enough frames, and it is handed out again with its parts
	/// reset. Also checks that a spinner emitter adds particles until it is stopped.
	/// </summary>
	[Fact]
	public void P12_BurstFliesOutThenGoesBackToThePool()
	{
		Fresh();
		Burst("particles/test", typeof(DustParticle), typeof(WaterParticle), typeof(FadingParticle), typeof(GemParticle), typeof(BubbleParticle));
		GameObject root = Pooled.instantiate("particles/test");
		NormalParticleExplosion npe = root.GetComponent<NormalParticleExplosion>();
		npe.explode(new Vector3(100, 50, 0));
		World.Frames(3);
		Assert.Equal(new Vector3(100, 50, 0), root.transform.position);
		// For five kinds the farthest start offset is (10, 4), about 10.77 from the root, so a
		// distance above 11 shows that every part has moved outward.
		foreach (BaseParticle p in npe.parts)
			Assert.True((p.transform.position - root.transform.position).magnitude > 11, p.name);
		World.Frames(600);
		Assert.True(root.GetComponent<Pooled>().pooled);
		// The same root comes back, so a pooled object is reused rather than made again.
		Assert.Same(root, Pooled.instantiate("particles/test"));
		npe.explode(Vector3.zero);
		// After exploding at the origin, part 0 is back at its prefab offset (10, 0, 0), so
		// explode resets the parts on reuse.
		Assert.Equal(new Vector3(10, 0, 0), npe.parts[0].transform.position);

		// a spinner emits its particles (two a tick here) until it is stopped, as the reward star stops its confetti
		UnityEngine.Host.RegisterResource("particles/spark", UnityEngine.Host.Asset("spark", go => { go.AddComponent<Pooled>(); go.AddComponent<tk2dSprite>(); go.AddComponent<BaseParticle>(); }));
		SpinnerEmitter spinner = World.Make("emitter", World.Make("star", null, typeof(Puppet)).transform, typeof(SpinnerEmitter)).GetComponent<SpinnerEmitter>();
		World.Set(spinner, "particleName", "particles/spark");
		// Only objects of exactly BaseParticle are counted, leaving out the burst's derived
		// particle kinds still in the scene.
		Func<int> sparks = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<BaseParticle>(), p => p.GetType() == typeof(BaseParticle)).Length;
		spinner.startEmit(120);
		World.Frames(10);
		int emitted = sparks();
		// Two a tick over ten frames would be 20; the check allows one fewer.
		Assert.True(emitted >= 19);
		spinner.stopEmit();
		World.Frames(10);
		Assert.Equal(emitted, sparks());
		Assert.Empty(UnityEngine.Host.errors);
	}

	[Fact]
	public void L8_LevelVariantsDropTheirObjectsAndOfferTargetsAndSpawns()
	{
		// Checks deletions in Collector mode with delete number 2, the hidden initial bonus target
		// and the next target, and that consecutive start spawn points differ.
		Fresh("Collector");
		FPI.sessionStats.gameObjectNumToDelete = 2;
		GameObject notCollector = null, keep = null, random2 = null, random1 = null;
		UnityEngine.Host.Build(() =>
		{
			notCollector = World.Make("a", null, typeof(DeleteMeIfInMode));
			World.Set(notCollector.GetComponent<DeleteMeIfInMode>(), "DeleteMeIfInCollectorMode", true);
			keep = World.Make("b", null, typeof(DeleteMeIfInMode));
			World.Set(keep.GetComponent<DeleteMeIfInMode>(), "DeleteMeIfInExplosiveGoatMode", true);
			random2 = World.Make("c", null, typeof(DeleteMeIfRandom));
			World.Set(random2.GetComponent<DeleteMeIfRandom>(), "DeleteMeIfMyNumIs", 2);
			random1 = World.Make("d", null, typeof(DeleteMeIfRandom));
			World.Set(random1.GetComponent<DeleteMeIfRandom>(), "DeleteMeIfMyNumIs", 1);
			World.Make("Bonus_Cube_init", null, typeof(MeshRenderer), typeof(tk2dSprite), typeof(BonusTarget));
			World.Make("Bonus_Cube", null, typeof(MeshRenderer), typeof(tk2dSprite), typeof(BonusTarget));
			World.Make("spawn1", null, typeof(SpawnPoint));
			World.Make("spawn2", null, typeof(SpawnPoint));
		});
		World.Frames(1);
		// Unity's bool conversion is false for destroyed objects. The Collector flag and number 2
		// remove their objects, while the Explosive Goat flag and number 1 do not.
		Assert.False(notCollector); Assert.True(keep); Assert.False(random2); Assert.True(random1);
		Assert.Equal("Bonus_Cube_init", BonusTarget.initialTarget.name);
		Assert.False(BonusTarget.initialTarget.renderer.enabled);
		Assert.Equal("Bonus_Cube", BonusTarget.getTarget().name);
		Assert.NotEqual(SpawnPoint.spawnPointStart(), SpawnPoint.spawnPointStart());
	}

	// a mover waiting at its first checkpoint, a switch a player steps on, a shatter event at the far end
	[Fact]
	public void L5_SwitchSendsTheMoverWhoseEventShattersAtTheEnd()
	{
		// Checks that a switch touched by a player sends a mover to its second checkpoint, and
		// that the shatter event there spawns rocks at the mover. Also checks that a switch set on
		// before it starts sends its target without any touch.
		Fresh();
		// The bursts are registered under the paths that match the Shatterer's clip names "rocks"
		// and "bub" set below.
		Burst("particles/rocks", typeof(DustParticle));
		Burst("particles/bubbles/bub", typeof(DustParticle));
		GameObject mover = null, sw = null;
		UnityEngine.Host.Build(() =>
		{
			mover = World.Make("mover", null, typeof(Puppet), typeof(MovingElement), typeof(Shatterer));
			// Checkpoint a holds the mover at its start; b is reached in 0.5, lies at (200, 0, 0)
			// and fires the shatter event on arrival.
			CheckpointEditor a = new CheckpointEditor { stopHere = true }, b = new CheckpointEditor { time = .5f, stopHere = true, evnt = "shatter" };
			b.targetPos = new Vector3(200, 0, 0);
			World.Set(mover.GetComponent<MovingElement>(), "checkpoints", new[] { a, b });
			World.Set(mover.GetComponent<Shatterer>(), "shatterClip", "rocks");
			World.Set(mover.GetComponent<Shatterer>(), "bubbleClip", "bub");
			sw = World.Make("switch", null, typeof(AreaSwitch));
			World.Set(sw.GetComponent<AreaSwitch>(), "targets", new[] { mover });
		});
		// Five frames with no switch leave the mover waiting at its first checkpoint.
		World.Frames(5);
		Assert.Equal(Vector3.zero, mover.transform.position);
		MonoBehaviour player = World.Make("player", null, typeof(BoxCollider), typeof(Puppet)).GetComponent<Puppet>();
		// The switch is sent a collectibleCollision tagged mainChar directly, instead of through
		// physics.
		sw.SendMessage("collectibleCollision", new CollisionInfo(player, "mainChar"));
		World.Frames(40);
		Assert.Equal(new Vector3(200, 0, 0), mover.transform.position);
		GameObject rocks = GameObject.Find("particles_rocks(Clone)");
		Assert.Equal(new Vector3(200, 0, 0), rocks.transform.position);
		// a switch set on in the inspector sends its state to its targets when it starts
		GameObject second = null;
		UnityEngine.Host.Build(() =>
		{
			second = World.Make("mover2", null, typeof(Puppet), typeof(MovingElement));
			World.Set(second.GetComponent<MovingElement>(), "checkpoints", new[] { new CheckpointEditor { stopHere = true }, new CheckpointEditor { time = .5f, stopHere = true, targetPos = new Vector3(0, 100, 0) } });
			Switcher on = World.Make("switchOn", null, typeof(Switcher)).GetComponent<Switcher>();
			// state is set to 1 before the switch starts, so the second mover is sent with no
			// collision at all.
			on.state = 1;
			on.targets = new[] { second };
		});
		World.Frames(40);
		Assert.Equal(new Vector3(0, 100, 0), second.transform.position);
		Assert.Empty(UnityEngine.Host.errors);
	}

	[Fact]
	public void L10_DustFallsAndCloudsDriftAcrossTheBackground()
	{
		// Checks that MakeDust drops a dust particle at its own position within 92 frames, and
		// that the cloud generator makes a cloud child with a breeding-cloud sprite that drifts
		// toward larger x.
		Fresh();
		Burst("particles/dust/dustParticle_1", typeof(DustParticle));
		UnityEngine.Host.RegisterResource("BgAnimations/BreedingCloud", UnityEngine.Host.Asset("cloud", go =>
		{
			go.AddComponent<Pooled>(); go.AddComponent<Puppet>(); go.AddComponent<tk2dSprite>(); go.AddComponent<BgAnimBreedingCloudSelfHandler>();
		}));
		GameObject dust = null, clouds = null;
		UnityEngine.Host.Build(() =>
		{
			dust = World.Make("dust", null, typeof(MakeDust));
			dust.transform.position = new Vector3(30, 300, 0);
			clouds = World.Make("clouds", null, typeof(Puppet), typeof(BgAnimBreedingCloudGenerator));
		});
		World.Frames(92);
		// The dust clone is found by the name that Burst gives its asset.
		Assert.Equal(dust.transform.position, GameObject.Find("particles_dust_dustParticle_1(Clone)").transform.position);
		Transform cloud = clouds.transform.GetChild(0);
		Assert.StartsWith("level_back_breeding_clouds_00", cloud.GetComponent<tk2dSprite>().CurrentSprite.name);
		float x = cloud.localPosition.x;
		World.Frames(60);
		Assert.True(cloud.localPosition.x > x);
		Assert.Empty(UnityEngine.Host.errors);
	}

	[Fact]
	public void P8_CoinsLandAreDrawnByTheMagnetAndScoreWhenCollected()
	{
		// Checks a spawned coin's value and flight, the pull toward the magnet holder, and scoring
		// and pooling on collection. Also checks the value of a coin placed in a level outside
		// Collector. Fresh is not called here; the world comes from Players.Player.
		MainChar mc = Players.Player(new Vector3(300, -500, 136));
		Players.Prefab("Coin", typeof(Rigidbody), typeof(SphereCollider), typeof(AIidentifier), typeof(PointsOrb));
		PointsOrb coin = Pooled.instantiate("Coin", new Vector3(600, -500, 136)).GetComponent<PointsOrb>();
		// spawn(900, 0, .9f, 2) gives a coin worth 5, which then moves toward larger x.
		coin.spawn(900, 0, .9f, 2);
		Assert.Equal(5, coin.pts);
		World.Frames(80);
		float x = coin.transform.position.x;
		Assert.True(x > 600);
		MainChar.theOneWithTheMagnet = mc;
		// With mc at x 300 holding the magnet, the call pulls the coin back toward smaller x.
		GameMaster.caller.Call("magnetCall");
		World.Frames(5);
		Assert.True(coin.transform.position.x < x);
		int before = mc.points;
		coin.SendMessage("collectibleCollision", new CollisionInfo(mc, "mainChar"));
		World.Frames(30);
		// The magnet holder is static, so it is cleared before any later test.
		MainChar.theOneWithTheMagnet = null;
		Assert.True(mc.points > before);
		Assert.True(coin.GetComponent<Pooled>().pooled);
		// outside Collector, a coin placed in the level at level 0 is worth 3, as a spawned one is
		FPI.sessionStats.currentMode = "Goat Chase";
		PointsOrb placed = null;
		UnityEngine.Host.Build(() =>
		{
			placed = World.Make("placed", null, typeof(Puppet), typeof(Pooled), typeof(tk2dSprite), typeof(Rigidbody), typeof(SphereCollider), typeof(PointsOrb)).GetComponent<PointsOrb>();
			// starts is set inside Build, so it is in place when the object starts and fixes its
			// worth at 3.
			placed.starts = true;
		});
		Assert.Equal(3, placed.pts);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// a level's back: a parallax layer under a moving parent, a pane snapped to the screen's left edge, a looping scroller
	[Fact]
	public void L9_BackgroundsFollowTheScreenAndScroll()
	{
		// Checks BGPaneAdjust, ParallaxElement and BackgroundScroller over several frames, then
		// BGPaneCustom while GameMaster.helper is null.
		Fresh();
		GameObject pane = null, layer = null, scroller = null;
		UnityEngine.Host.Build(() =>
		{
			pane = World.Make("pane", null, typeof(BGPaneAdjust));
			World.Set(pane.GetComponent<BGPaneAdjust>(), "anchorsLeft", true);
			World.Set(pane.GetComponent<BGPaneAdjust>(), "offset", 100f);
			layer = World.Make("layer", pane.transform, typeof(ParallaxElement));
			layer.transform.localPosition = new Vector3(50, 0, 0);
			World.Set(layer.GetComponent<ParallaxElement>(), "parallaxEffect", .5f);
			scroller = World.Make("scroller", null, typeof(Puppet), typeof(BackgroundScroller));
		});
		// The shaker is moved off centre; two frames later it is back at x 0 and y 0 with its z of
		// −10 kept.
		GameMaster.camShaker.transform.position = new Vector3(30, 40, -10);
		World.Frames(2);
		// With anchorsLeft and an offset of 100, the pane's x is 100 − Screen.width / 2.
		Assert.Equal(100 - Screen.width / 2f, pane.transform.position.x, 3);
		Assert.Equal(new Vector3(0, 0, -10), GameMaster.camShaker.transform.position);
		// The layer's local x is its starting 50 plus half the pane's local x, from a
		// parallaxEffect of 0.5.
		Assert.Equal(50 + pane.transform.localPosition.x * .5f, layer.transform.localPosition.x, 3);
		World.Frames(150);
		Assert.InRange(scroller.transform.localPosition.x, 900f, 915f);

		// panes started before the level is ready: one of the panels off the screen is put on top of the one inside it
		GameMaster.helper = null;
		GameObject panels = null;
		UnityEngine.Host.Build(() =>
		{
			panels = World.Make("panels", null, typeof(BGPaneCustom));
			for (int i = 0; i < 3; i++)
			{
				Transform panel = World.Make("panel" + i, panels.transform, typeof(MeshRenderer)).transform;
				// Each panel is 600 high, and the three sit at y 0, 5000 and 10000.
				panel.localScale = new Vector3(1000, 600, 1);
				panel.position = new Vector3(0, i * 5000, 0);
			}
		});
		World.Frames(1);
		// One of the three panels is removed, leaving two children.
		Assert.Equal(2, panels.transform.childCount);
		Assert.Equal(598f, panels.transform.GetChild(1).position.y, 3);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// a mine block holding a coin: dashes count from "go", the last one breaks it and the coin flies to the digger
	[Fact]
	public void L6_MineBlockBreaksAfterItsHitsAndGivesItsCoin()
	{
		// Checks that a mine block ignores dashes before "go", breaks on the first dash after it,
		// and sends its coin to the dasher.
		MainChar mc = Players.Player(new Vector3(300, -500, 136));
		Players.Prefab("Coin", typeof(Rigidbody), typeof(SphereCollider), typeof(AIidentifier), typeof(PointsOrb));
		Players.Prefab("coinExplosion2", typeof(CoinExplosion));
		Burst("particles/chips", typeof(DustParticle));
		GameObject chips = (GameObject)Resources.Load("particles/chips");
		AIPathNode.reset();
		GameObject block = null;
		UnityEngine.Host.Build(() =>
		{
			block = World.Make("block", null, typeof(tk2dSprite), typeof(Puppet), typeof(BoxCollider), typeof(DestroyableBlock));
			block.transform.position = new Vector3(360, -500, 136);
			DestroyableBlock b = block.GetComponent<DestroyableBlock>();
			b.hardPatterns = new System.Collections.Generic.List<int>();
			b.containCoin = true;
			// One array of eight chips entries serves as both particle lists.
			b.explodeParticles = b.chipParticles = new[] { chips, chips, chips, chips, chips, chips, chips, chips };
		});
		World.Frames(5);
		DestroyableBlock blk = block.GetComponent<DestroyableBlock>();
		// Before "go" a touch returns an empty string and leaves the block standing.
		Assert.Equal("", blk.touch(mc, Vector3.right));
		GameMaster.caller.Call("go");
		Assert.True(block.activeSelf);
		Assert.Equal("block", blk.touch(mc, Vector3.right));    // pre-weakened twice from the shared budget: one hit left
		Assert.False(block.activeSelf);
		// The coin orb left by the block has the dasher as its target.
		Assert.Same(mc, UnityEngine.Object.FindObjectOfType<PointsOrb>().target);
		World.Frames(5);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// a teleporter pair in Collector: the player steps in, pops out of the "down" exit, the exits turn, the gate shuts
	[Fact]
	public void L1_TeleporterSendsThePlayerOutAndTurnsAndShutsTheGate()
	{
		MainChar mc = Players.Player(new Vector3(300, -500, 136));
		// FPI.currentInfo names the teleport level before the objects start.
		FPI.currentInfo = new LevelInfo("level_05_teleport", "Teleport", new int[3], "k");
		AIPathNode.reset();
		GameObject tin = null, tout = null, gate = null;
		UnityEngine.Host.Build(() =>
		{
			GameObject sw = World.Make("switch", null, typeof(BoxCollider), typeof(OneWayAreaSwitch));
			World.Make("node", sw.transform, typeof(AIPathNode)).GetComponent<AIPathNode>().links = new NodeLink[0];
			gate = World.Make("gate", sw.transform, typeof(tk2dSprite), typeof(Puppet), typeof(BoxCollider), typeof(GoatGate));
			sw.GetComponent<OneWayAreaSwitch>().targets = new[] { gate };
			tin = World.Make("in", null, typeof(BoxCollider), typeof(TeleportIn));
			tin.GetComponent<TeleportIn>().myGate = gate.GetComponent<GoatGate>();
			tout = World.Make("out", null, typeof(Puppet), typeof(TeleportOut));
			World.Make("teleFlash", World.Make("pointer", tout.transform).transform, typeof(tk2dSpriteAnimator));
			// The exits are made in the order up, right, down, left, and only down is moved, to
			// (900, −200, 136).
			foreach (string d in new[] { "up", "right", "down", "left" }) World.Make(d, tout.transform);
			tout.transform.Find("down").position = new Vector3(900, -200, 136);
		});
		World.Frames(2);
		// The trigger is entered with the player's attackCollision collider, as physics would pass
		// it.
		tin.SendMessage("OnTriggerEnter", mc.transform.Find("attackCollision").collider);
		World.Frames(10);
		Assert.Equal(900, mc.transform.position.x, 1);
		// 3 is the index that follows the down exit's 2 in the order the exits were made.
		Assert.Equal(3, TeleportOut.currentDest);
		// After the pass, the gate's collider is enabled.
		Assert.True(gate.collider.enabled);
		Assert.Empty(UnityEngine.Host.errors);
	}
}
