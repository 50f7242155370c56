using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// L2, L3, L4, L7: level gimmicks started as their scene starts them, with players spawned as GameHelper does.
public class LevelTests
{
	// a Goat Chase level of the given name with two players on its ground, the goat pin, the goat's prefabs, a fresh profile
	static MainChar[] TwoPlayers(string level)
	{
		// Replaced before the players are made, so they are the first puppets in the new table.
		World.Set(typeof(PuppetMaster), "staticPuppets", new System.Collections.Generic.Dictionary<ActiveState, Puppet>());   // a new start's
		// Both players stand at y -500 and are 400 apart. L2 expects the bubble at x 300, so it
		// relies on player 1's spawn x.
		MainChar a = Players.Player(new Vector3(300, -500, 136), 1, "Goat Chase"), b = Players.Player(new Vector3(700, -500, 136), 2);
		FPI.currentInfo = new LevelInfo(level, level, new int[3], "k");
		GameObject stats = World.Make("_stats", null, typeof(GameStats), typeof(ProgressionStats));   // a fresh profile
		(Master.stats = stats.GetComponent<GameStats>()).progressionStats = stats.GetComponent<ProgressionStats>();
		// The constructor is what fills CameoCollection.inst, which the next line reads.
		new CameoCollection();
		FPI.currentCameo = CameoCollection.inst.findCameo("Goat");
		// Both goat statics are cleared, so the goat starts with nobody even if an earlier test
		// left a carrier.
		FollowingGoat.instance = null;
		MainChar.theOneWithTheGoat = null;
		World.Make("GoatPin", null, typeof(Puppet), typeof(GoatPin));
		// These are the prefabs the goat, its carrier and the coins instantiate by name.
		Players.Prefab("GoatFollower", typeof(tk2dSpriteAnimator), typeof(FollowingGoat));
		Players.Prefab("simplePts", typeof(GamePopup));
		Players.Prefab("SlashDash", typeof(tk2dSpriteAnimator), typeof(SphereCollider), typeof(SlashDash), typeof(ColliderContainer));
		Players.Prefab("Coin", typeof(Rigidbody), typeof(SphereCollider), typeof(AIidentifier), typeof(PointsOrb));
		// One frame lets these objects wake before the caller builds its level.
		World.Frames(1);
		return new[] { a, b };
	}

	// the goat goes to a player as an orb gives it (Orb.collect)
	static void GiveGoat(MainChar mc)
	{
		GameObject g = Pooled.instantiate("GoatFollower");
		g.GetComponent<FollowingGoat>().fake = false;
		// AcquireGoat is non-public, so it is reached by reflection. Renaming it breaks this at
		// run time, not at compile time.
		typeof(MainChar).GetMethod("AcquireGoat", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mc, new object[] { g.GetComponent<FollowingGoat>() });
	}

	// L2: the goat carrier is trapped in the level's bubble, steers it from inside, and is let out when another player takes the goat
	[Fact]
	public void L2_BubbleTrapsTheCarrierWhoSteersItUntilTheGoatIsTaken()
	{
		MainChar[] p = TwoPlayers("level_05_underwater");
		Players.Prefab("particles/bubbles/bubbleParticle_EnterFish", typeof(NormalParticleExplosion));
		// The loop gives bubbleParticle_1 to bubbleParticle_9, with 10 excluded.
		for (int i = 1; i < 10; i++) Players.Prefab("particles/bubbles/bubbleParticle_" + i, typeof(NormalParticleExplosion));
		TrappingBubble bubble = null;
		// The bubble is built as a scene, so its children exist before TrappingBubble wakes.
		UnityEngine.Host.Build(() =>
		{
			GameObject go = World.Make("ElecBall", null, typeof(tk2dSprite), typeof(Puppet), typeof(Rigidbody), typeof(SphereCollider));
			// Without this, the bubble would fall before any player is trapped.
			go.rigidbody.useGravity = false;
			go.transform.position = new Vector3(500, -300, 136);
			World.Make("colliderContainer", go.transform, typeof(BoxCollider), typeof(ColliderContainer));
			World.Make("collectorCollision", go.transform, typeof(SphereCollider), typeof(ColliderContainer)).layer = Matches.Layer("collectorCollision");
			World.Make("bubbleMaker", go.transform);
			bubble = go.AddComponent<TrappingBubble>();
		});
		// Two frames let the bubble wake before the goat is given.
		World.Frames(2);
		GiveGoat(p[0]);
		World.Frames(2);
		Assert.Same(bubble, p[0].myBubble);
		Assert.Same(bubble.transform, p[0].transform.parent);
		// The precision is 1 decimal place, so the bubble has moved onto player 1 at x 300.
		Assert.Equal(300, bubble.transform.position.x, 1);

		// Joy1X is player 1's axis. It is held to the right for 30 frames, and x > 320 means it
		// moved more than 20.
		Input.SetAxis("Joy1X", 1f);
		World.Frames(30);
		Input.SetAxis("Joy1X", 0f);
		Assert.True(bubble.transform.position.x > 320, "steered right: " + bubble.transform.position.x);
		// The carrier is a child of the bubble, so it moves with it.
		Assert.True(p[0].transform.position.x > 320);

		// Player 2 hits the bubble on its "trappingBubble" layer, which is how the goat is taken
		// here.
		p[1].SendMessage("attackCollision", new CollisionInfo(bubble, "trappingBubble"));
		World.Frames(2);
		Assert.Same(p[1], MainChar.theOneWithTheGoat);
		Assert.Same(bubble, p[1].myBubble);
		Assert.Null(p[0].myBubble);
		Assert.Null(p[0].transform.parent);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// a pooled particle burst prefab (named after its path), one particle of each kind
	static void Burst(string path, params Type[] parts)
	{
		UnityEngine.Host.RegisterResource(path, UnityEngine.Host.Asset(path.Replace('/', '_'), go =>
		{
			go.AddComponent<Pooled>(); go.AddComponent<Puppet>(); go.AddComponent<NormalParticleExplosion>();
			foreach (Type t in parts) World.Make("part", go.transform, typeof(tk2dSprite), t);
		}));
	}

	// L3: the goat taken darkens the volcano, which then explodes: the lava colliders go, a rock bursts after its
	// delay, the geysers wake and launch a player dashing into one; the rising lava turns on the lava switches
	[Fact]
	public void L3_VolcanoExplodesAndItsGeyserLaunchesAPlayer()
	{
		MainChar mc = TwoPlayers("level_09_volcano")[0];
		// Burst names the prefab "particles_rocks", which is the name checked later as
		// "particles_rocks(Clone)".
		Burst("particles/rocks", typeof(DustParticle));
		Burst("particles/lavaBurstParticles", typeof(DustParticle));
		World.Make("back", Players.Prefab("particles/fireParticle", typeof(FlameBurstParticle)).transform, typeof(tk2dSprite));
		GameObject jeyser = Players.Prefab("jeyser", typeof(BoxCollider), typeof(Propeller), typeof(ColliderContainer));
		jeyser.GetComponent<ColliderContainer>().mediator = jeyser.GetComponent<Propeller>();
		World.Set(jeyser.GetComponent<ColliderContainer>(), "receiveSignal", true);
		Players.Prefab("particles/particle_system/AfterBurn");
		World.Make("whiteFlash", null, typeof(Page));
		GameObject colliders = null, rock = null, geyser = null, door = null;
		UnityEngine.Host.Build(() =>
		{
			foreach (string n in new[] { "lava_ground", "lava_background", "lava_background_face", "lava_background_seriously" }) World.Make(n, null, typeof(SpriteRenderer));
			foreach (string n in new[] { "devil_01", "devil_02", "devil_03", "horn_breakApart" }) World.Make(n, null, typeof(tk2dSprite));
			World.Make("volcano", null, typeof(LavaLevelEvent));
			colliders = World.Make("lavaColliders", null, typeof(Puppet), typeof(BoxCollider), typeof(LavaCollidersContainer));
			rock = World.Make("rock", null, typeof(Puppet), typeof(DelayedExplosion));
			rock.transform.position = new Vector3(900, -100, 136);
			World.Set(rock.GetComponent<DelayedExplosion>(), "delay", 30);
			World.Set(rock.GetComponent<DelayedExplosion>(), "explosionClip", "particles/rocks");
			geyser = World.Make("geyser", null, typeof(Pooled), typeof(Puppet), typeof(MeshRenderer), typeof(tk2dSpriteAnimator), typeof(BoxCollider), typeof(PropellerBubble));
			geyser.transform.position = new Vector3(190, -545, 136);
			geyser.GetComponent<BoxCollider>().size = new Vector3(40, 40, 40);
			// An empty array gives the node no links; the array is set explicitly rather than left
			// unset.
			World.Make("node", geyser.transform, typeof(AIPathNode)).GetComponent<AIPathNode>().links = new NodeLink[0];
			door = World.Make("door", null, typeof(Puppet), typeof(MovingElement));
			// There are two stopping checkpoints, at time 0 and 0.5. The switch's "Backward"
			// reaction is checked against them.
			door.GetComponent<MovingElement>().checkpoints = new[] { new CheckpointEditor { stopHere = true }, new CheckpointEditor { time = .5f, stopHere = true } };
			World.Make("lavaSwitch", door.transform, typeof(LavaSwitch)).GetComponent<LavaSwitch>().targets = new[] { door };
			World.Make("lava", null, typeof(Puppet), typeof(Lava));
		});
		World.Frames(2);
		// The geyser stays hidden until the volcano explodes.
		Assert.False(geyser.renderer.enabled);
		GameMaster.caller.Call("startPower");
		// The darkening is checked in the same frame as "startPower", with no frame in between.
		Assert.Equal(new Color(.03f, .03f, .03f, 1), GameObject.Find("devil_01").GetComponent<tk2dSprite>().color);
		// The timeline after "startPower" runs as follows: frame 120 has the switch active; 220
		// has the colliders gone and the colour back; 240 has the rock burst; 680 has the geyser
		// open.
		World.Frames(120);
		Assert.True(World.Get<bool>(door.GetComponentInChildren<LavaSwitch>(), "isActive"));
		Assert.Equal(MovingElementReaction.Backward, door.GetComponent<MovingElement>().currentReaction);
		World.Frames(100);
		// Unity's bool conversion is false for a destroyed object, so this checks destruction, not
		// null.
		Assert.False(colliders);
		Assert.True(geyser.renderer.enabled);
		Assert.Equal(Color.white, GameObject.Find("devil_01").GetComponent<tk2dSprite>().color);
		World.Frames(20);
		Assert.False(rock);
		// The burst is placed 10 nearer than the rock on z, 136 - 10 = 126.
		Assert.Equal(new Vector3(900, -100, 126), GameObject.Find("particles_rocks(Clone)").transform.position);
		World.Frames(440);
		Assert.True(geyser.collider.enabled);

		Players.Land(mc, GameObject.Find("ground"));   // resting on the ground (the stand-in has no contact solver)
		// From x 300, moving left with button 2 held for 7 frames heads toward the geyser at x
		// 190.
		Input.SetAxis("Joy1X", -1f);
		Input.SetKey(KeyCode.Joystick1Button2, true);
		World.Frames(7);
		Input.SetKey(KeyCode.Joystick1Button2, false);
		Input.SetAxis("Joy1X", 0f);
		Players.Hit(mc, geyser);
		// Hitting the geyser turns its collider off. The launch then comes from the spray alone.
		Assert.False(geyser.collider.enabled);
		UnityEngine.Object.FindObjectOfType<Propeller>().SendMessage("OnTriggerEnter", mc.transform.Find("weakCollision").collider);   // the spray reaches the player
		Assert.True(mc.dashingThrough);
		float y = mc.transform.position.y;
		World.Frames(20);
		// Over 20 frames the player rises more than 100 above where it was.
		Assert.True(mc.transform.position.y > y + 100);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// L4: once the goat lands on a head the temple chest walks from node to node; near the end the god face opens its
	// eyes and screams waves, hits the chest, which shrinks, bursts into coins and vanishes
	[Fact]
	public void L4_TempleChestWalksThenTheGodMakesItBurstIntoCoins()
	{
		MainChar[] p = TwoPlayers("level_04_temple");
		Players.Prefab("Toto_god_scream_wave");
		Players.Prefab("Toto_chest_scream_wave");
		GameObject chest = null, face = null;
		Transform[] nodes = new Transform[3];
		UnityEngine.Host.Build(() =>
		{
			GameObject root = World.Make("chestNodes", null);
			for (int i = 0; i < 3; i++) nodes[i] = World.Make(i == 0 ? "chestNode15" : "chestNode" + i, root.transform, typeof(ChestNode)).transform;
			// The nodes sit at (300, -300), (500, -350) and (700, -400), all at z 140.
			for (int i = 0; i < 3; i++) nodes[i].position = new Vector3(300 + 200 * i, -300 - 50 * i, 140);
			// Each node links to the other two, so node 0 gets 1 and 2, node 1 gets 2 and 0, and
			// node 2 gets 0 and 1.
			for (int i = 0; i < 3; i++) nodes[i].GetComponent<ChestNode>().setConnectedObjet = new System.Collections.Generic.List<GameObject> { nodes[(i + 1) % 3].gameObject, nodes[(i + 2) % 3].gameObject };
			nodes[0].GetComponent<ChestNode>().setConnectedObjet.RemoveAt(1);   // the first walk goes to node 1
			chest = World.Make("chest", null, typeof(Puppet), typeof(ShakerPuppet), typeof(MovingChestTotoTemple));
			// The chest starts on node 0.
			chest.transform.position = nodes[0].position;
			World.Make("TheActualChestSpr", chest.transform, typeof(tk2dSprite));
			face = World.Make("godFace", null, typeof(Puppet), typeof(TotoGodFace));
			foreach (string n in new[] { "eye_left_top", "eye_left_bot", "eye_right_top", "eye_right_bot", "jaws" }) World.Make(n, face.transform);
		});
		World.Frames(2);
		GiveGoat(p[0]);
		World.Frames(335);
		Assert.Equal(nodes[1].position, chest.transform.parent.position);   // its container walks, the chest shakes in it

		GameMaster.caller.Call("GameNearEnd");
		World.Frames(100);
		// The eye's height is checked to 1 decimal place after the eyes open.
		Assert.Equal(17, face.transform.Find("eye_left_top").position.y, 1);
		Assert.NotNull(GameObject.Find("Toto_god_scream_wave(Clone)"));
		World.Frames(400);
		Assert.False(chest.activeSelf);
		// A range is used rather than an exact count of coins.
		Assert.InRange(UnityEngine.Object.FindObjectsOfType<PointsOrb>().Length, 55, 60);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// L7: a player takes the goat from the egg orb, the dispenser lays an egg, the carrier grabs it for coins,
	// then touches the nest: the egg hatches and the dispenser lays a new one; the bat caller makes eggs pulse
	[Fact]
	public void L7_CarrierGrabsTheEggForCoinsAndTheNestMakesANewOne()
	{
		MainChar mc = TwoPlayers("level_13_BreedingNest")[0];
		Players.Prefab("EggFollower", typeof(tk2dSpriteAnimator), typeof(FollowingGoat));
		Players.Prefab("hatchingEgg", typeof(MeshRenderer), typeof(SphereCollider), typeof(FollowingEgg));
		Players.Prefab("hatchingEggPulse", typeof(FollowingEggPulser));
		Burst("particles/gem/gem1_particles_000", typeof(GemParticle));
		GameObject orb = null, nest = null;
		EggDispenser dispenser = null;
		UnityEngine.Host.Build(() =>
		{
			orb = World.Make("orbEgg", null, typeof(Puppet), typeof(BoxCollider), typeof(OrbEgg));
			// The orb is on the weakCollision layer. Player 1's weakCollision trigger is the one
			// that reaches it.
			orb.layer = LayerMask.NameToLayer("weakCollision");
			dispenser = World.Make("dispenser", null, typeof(AIidentifier), typeof(EggDispenser)).GetComponent<EggDispenser>();
			dispenser.transform.position = new Vector3(600, -300, 136);
			nest = World.Make("nest", null, typeof(BoxCollider), typeof(Nest));
			World.Make("bats", null, typeof(Puppet), typeof(FollowingEggPulserBatCaller));
		});
		World.Frames(2);
		// The trigger is sent by hand rather than by contact.
		mc.transform.Find("weakCollision").SendMessage("OnTriggerEnter", orb.collider);
		Assert.Same(mc, MainChar.theOneWithTheGoat);
		Assert.False(orb.activeSelf);
		FollowingEgg egg = dispenser.myEgg;
		// The egg is laid 10 below and 10 behind the dispenser at (600, -300, 136).
		Assert.Equal(new Vector3(600, -310, 146), egg.transform.position);
		World.Frames(60);
		// The egg can only be grabbed once its collider is on, after 60 frames.
		Assert.True(egg.collider.enabled);

		egg.SendMessage("collectibleCollision", new CollisionInfo(mc, "mainChar"));
		World.Frames(12);
		Assert.Null(dispenser.myEgg);
		Assert.False(egg.renderer.enabled);
		Assert.Equal(20, mc.stolenPointsBat);   // two level-1 coins, flying to the carrier
		Assert.All(UnityEngine.Object.FindObjectsOfType<PointsOrb>(), c => Assert.Same(mc, c.target));

		nest.SendMessage("collectibleCollision", new CollisionInfo(mc, "mainChar"));
		World.Frames(20);
		Assert.NotNull(dispenser.myEgg);
		Assert.NotSame(egg, dispenser.myEgg);
		// The hatched egg goes back to the pool, and a new instance is laid.
		Assert.True(egg.GetComponent<Pooled>().pooled);
		World.Frames(200);
		Transform pulse = UnityEngine.Object.FindObjectOfType<FollowingEggPulser>().transform;
		Assert.True(pulse.localScale.x > 1);
		Assert.Empty(UnityEngine.Host.errors);
	}
}
