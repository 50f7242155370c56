using System.Collections.Generic;
using UnityEngine;
using Xunit;

// P10, P11, P13: the party gimmicks (slot machine, party ball, fireworks), the AI opponent, the effects on the characters.
public class EffectsTests
{
	// a contact of the character's collision child
	static void Touch(MainChar mc, string child, Collider other) { mc.transform.Find(child).SendMessage("OnTriggerEnter", other); }

	// P13: a Bomb hat, as a party ball or bonus box pops it, shows its blast area, which blinks before the blast; the blast
	// shakes the camera and freezes the other team's player in an ice cube that follows it and goes back to the pool;
	// the player blinks while its coins spill, then plays again
	[Fact]
	public void P13_BombAreaBlastShakeAndIceCube()
	{
		MainChar bomber = Players.Player(new Vector3(300, -500, 136), 1, "Goat Chase");
		MainChar victim = Players.Player(new Vector3(500, -500, 136), 2, "Goat Chase");
		World.Set(victim, "blink", victim.gameObject.AddComponent<BlinkingFlashInvisible>());   // on the prefab
		FPI.currentInfo = new LevelInfo("level_01", "Level", new int[3], "k");
		GameObject stats = World.Make("_stats", null, typeof(GameStats), typeof(ProgressionStats));   // a fresh profile
		(Master.stats = stats.GetComponent<GameStats>()).progressionStats = stats.GetComponent<ProgressionStats>();
		// Must run before the next line reads CameoCollection.inst.
		new CameoCollection();
		FPI.currentCameo = CameoCollection.inst.findCameo("Goat");
		Players.Prefab("Coin", typeof(Rigidbody), typeof(SphereCollider), typeof(AIidentifier), typeof(PointsOrb));
		Players.Prefab("IceCube", typeof(IceCube));
		Players.Prefab("particles/particle_system/AfterFrost");
		// The layer is set on the prefab, so every pooled blast carries it.
		Players.Prefab("explosion", typeof(SphereCollider), typeof(MegaBoom)).layer = LayerMask.NameToLayer("attackCollision");
		World.Make("top", Players.Prefab("powerup", typeof(tk2dSpriteAnimator), typeof(BlinkingFlashInvisible), typeof(Powerup)).transform);
		World.Make("bg", Players.Prefab("explosionArea", typeof(FrostArea)).transform, typeof(tk2dSprite), typeof(BlinkingFlashInvisible));
		victim.points = 200;
		int reconfigured = 0;
		// Counts each "reconfigurePath" call, so the assert below sees exactly one.
		GameMaster.caller.Listen("reconfigurePath", () => reconfigured++);

		Powerup hat = Pooled.instantiate("powerup", bomber.transform.position).GetComponent<Powerup>();
		hat.myMaster = bomber;
		hat.type = "Bomb";
		// Order: the hat follows its master, gets its diff, is set up, and only then is acquired.
		hat.beginFollow(bomber.transform, true);
		hat.diff = 30;
		hat.init2();
		bomber.acquireAPowerup(hat);
		World.Frames(60);
		FrostArea area = Object.FindObjectOfType<FrostArea>();
		Assert.True(hat.effectStarted);
		Assert.Equal(hat.transform.position, area.transform.position);
		Renderer bg = area.transform.Find("bg").renderer;
		World.Frames(500);
		// The count is read before the blast happens.
		Assert.Equal(1, reconfigured);                          // the last call: the AI keeps away
		bool blinked = false;
		// Sampled every frame, because a single frame may fall on a visible phase of the blink.
		for (int i = 0; i < 60; i++) { World.Frames(1); blinked |= !bg.enabled; }
		Assert.True(blinked);
		MegaBoom boom = null;
		// Polls up to 60 frames; if no MegaBoom turns up, boom stays null and Touch throws.
		for (int i = 0; i < 60 && boom == null; i++) { World.Frames(1); boom = Object.FindObjectOfType<MegaBoom>(); }
		Touch(victim, "weakCollision", boom.collider);
		World.Frames(3);
		Assert.NotEqual(Vector3.zero, GameMaster.camShaker.transform.position);
		Assert.False(boom.collider.enabled);                    // the blast hits for one tick only
		IceCube cube = Object.FindObjectOfType<IceCube>();
		Assert.Same(victim.transform, cube.toFollow);
		// The cube sits one unit forward on z from the victim it follows.
		Assert.Equal(victim.transform.position + Vector3.forward, cube.transform.position);
		// All 200 points are gone.
		Assert.Equal(0, victim.points);
		Assert.False(victim.physicsAffected);
		World.Frames(70);
		Assert.True(cube.GetComponent<Pooled>().pooled);
		Assert.Equal(Vector3.zero, GameMaster.camShaker.transform.position);
		blinked = false;
		for (int i = 0; i < 45; i++) { World.Frames(1); blinked |= !victim.renderer.enabled; }
		Assert.True(blinked);
		// The blinking is over by the end of these 45 frames.
		Assert.True(victim.renderer.enabled);
		Assert.True(victim.physicsAffected);
		Assert.NotEmpty(Object.FindObjectsOfType<PointsOrb>());
		Assert.Empty(UnityEngine.Host.errors);
	}

	// P13: the camera shaker: a new shock or shake starts afresh, whatever the one before it did (a wall hit's sideways
	// jolt right after a landing's vertical one moves the camera sideways)
	[Fact]
	public void P13_ANewShockOrShakeStartsAfresh()
	{
		Players.Level();
		Shaker cam = GameMaster.camShaker;
		foreach (System.Action<float, float> jolt in new System.Action<float, float>[] { (x, y) => cam.shock(5, x, y, 8, .5f), (x, y) => cam.shake(10, x, y, 8, .5f) })
		{
			// Vertical first, then sideways two frames later; y exactly 0 one frame on means
			// nothing of the first is left.
			jolt(0, 3);
			World.Frames(2);
			jolt(3, 0);
			World.Frames(1);
			Assert.NotEqual(0f, cam.transform.localPosition.x);
			Assert.Equal(0f, cam.transform.localPosition.y);
			// Twelve frames let the camera settle before the next kind of jolt.
			World.Frames(12);
		}
	}

	// P10: the slot machine rolls when the goat first changes hands and sets off one of its effects; a party ball (as the
	// machine sends them) gives its reward to the third kicker; the firework launcher shoots rockets that burst into coins
	[Fact]
	public void P10_SlotMachinePartyBallAndFireworks()
	{
		MainChar kicker = Players.Player(new Vector3(300, -500, 136), 1, "Goat Chase");
		Players.Prefab("Coin", typeof(Rigidbody), typeof(SphereCollider), typeof(AIidentifier), typeof(PointsOrb));
		Players.Prefab("partyBall", typeof(Rigidbody), typeof(SphereCollider), typeof(PartyBall)).layer = LayerMask.NameToLayer("weakCollision");
		((GameObject)Resources.Load("partyBall")).rigidbody.useGravity = false;
		Players.Prefab("firework", typeof(Rigidbody), typeof(Firework)).rigidbody.drag = 3;
		Players.Prefab("FireworkExplosion");
		Players.Prefab("coinExplosion2", typeof(CoinExplosion));
		GameObject machine = null;
		UnityEngine.Host.Build(() =>
		{
			machine = World.Make("slotMachine", null, typeof(Puppet), typeof(SlotMachine));
			for (int l = 0; l < 3; l++)
			{
				GameObject lane = World.Make("lane", machine.transform, typeof(Puppet), typeof(SlotLane));
				lane.transform.localPosition = new Vector3(l * 100, 0, 0);
				World.Make("cover", lane.transform, typeof(tk2dSprite));
				for (int i = 0; i < 5; i++) World.Make("item", lane.transform, typeof(tk2dSprite), typeof(SlotLaneItem)).transform.localPosition = new Vector3(0, i * 100, 0);
			}
			World.Make("launcher", null, typeof(Puppet), typeof(FireworkLauncher)).transform.position = new Vector3(640, -400, 136);
		});
		World.Frames(1);

		PartyBall ball = Pooled.instantiate("partyBall", new Vector3(340, -500, 136)).GetComponent<PartyBall>();
		ball.init2("midCoins");
		for (int k = 0; k < 3; k++)
		{
			Touch(kicker, "attackCollision", ball.collider);
			// The kicker at x 300 stands left of the ball at 340, so the first kick sends it
			// right.
			if (k == 0) Assert.True(ball.rigidbody.velocity.x > 0);
			Touch(kicker, "attackCollision", ball.collider);   // no second kick before it is ready again
			World.Frames(21);
			// Only the third kick (k == 2) pools the ball.
			Assert.Equal(k == 2, ball.GetComponent<Pooled>().pooled);
			// Put back by the kicker, so each touch reaches it.
			ball.transform.position = new Vector3(340, -500, 136);
		}
		PointsOrb[] coins = Object.FindObjectsOfType<PointsOrb>();
		Assert.Equal(7, coins.Length);                          // 2 x 50 + 5 x 10, for the kicker
		World.Frames(60);
		foreach (PointsOrb c in coins) c.SendMessage("collectibleCollision", new CollisionInfo(kicker, "mainChar"));
		World.Frames(30);
		// The seven coins sum to 2 × 50 + 5 × 10 = 150.
		Assert.Equal(150, kicker.points);

		GameMaster.caller.Call("launchCoins");                  // as the machine calls it
		World.Frames(300);
		Assert.Equal(5, System.Array.FindAll(Object.FindObjectsOfType<tk2dSprite>(), s => s.name == "FireworkExplosion(Clone)").Length);
		Assert.All(Object.FindObjectsOfType<Firework>(), r => Assert.True(r.GetComponent<Pooled>().pooled));
		// The rockets burst into coins beyond the seven from the ball.
		Assert.True(Object.FindObjectsOfType<PointsOrb>().Length > 7);

		List<string> heard = new List<string>();
		foreach (string e in new[] { "hideGoat", "launchCoins", "invertGravity", "AllTheSameColor" }) GameMaster.caller.Listen(e, () => heard.Add(e));
		GameMaster.caller.Call("GoatCarrierChanged");
		GameMaster.caller.Call("GoatCarrierChanged");         // one roll only
		World.Frames(300);
		// Nothing fires while the machine is still rolling.
		Assert.Empty(heard);
		World.Frames(100);
		// The earlier ball is pooled, so four live balls can only come from the machine; Single
		// then proves exactly one effect fired.
		if (System.Array.FindAll(Object.FindObjectsOfType<PartyBall>(), b => !b.GetComponent<Pooled>().pooled).Length == 4) heard.Add("partyBalls");
		Assert.Single(heard);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// a coin as the AI sees it: its identifier, of some interest to those without the goat
	static GameObject Coin(Vector3 pos)
	{
		GameObject coin = World.Make("coin", null, typeof(AIidentifier));
		coin.transform.position = pos;
		coin.GetComponent<AIidentifier>().type = "coin";
		World.Set(coin.GetComponent<AIidentifier>(), "_interestWithoutGoat", 100f);
		return coin;
	}

	// P11: a computer player (the "MainChars/AI Char" prefab as GameHelper spawns it) finds the coin that the level's path
	// nodes hold the most interest for and makes its way there over the nodes' links
	[Fact]
	public void P11_ComputerPlayerGoesForTheCoinOverThePathNodes()
	{
		Players.Player(new Vector3(100, -500, 136), 1, "Goat Chase");
		GameObject ground = GameObject.Find("ground");
		FPI.currentInfo = new LevelInfo("level_01_toto", "Toto", new int[3], "k");
		AIPathNode.reset();                                     // as GameMaster.startLevel does
		World.Set(typeof(PuppetMaster), "staticPuppets", new Dictionary<ActiveState, Puppet>());   // a new start's: the link check runs on one
		GameObject coin = null;
		AIPathNode[] nodes = new AIPathNode[4];
		UnityEngine.Host.Build(() =>
		{
			for (int i = 0; i < 4; i++)
			{
				nodes[i] = World.Make("node", null, typeof(AIPathNode)).GetComponent<AIPathNode>();
				// Nodes at x 150, 350, 550 and 750, 200 apart to match each link's distance.
				nodes[i].transform.position = new Vector3(150 + 200 * i, -500, 136);
			}
			for (int i = 0; i < 4; i++)                         // each linked to its neighbours (angle: from the link's end)
			{
				List<NodeLink> links = new List<NodeLink>();
				foreach (int j in new[] { i - 1, i + 1 })
					if (j >= 0 && j < 4) links.Add(new NodeLink { node = nodes[j], angle = new Vector2(i < j ? -1 : 1, 0), distance = 200 });
				nodes[i].links = links.ToArray();
			}
			// The coin at 760 sits by the last node.
			coin = Coin(new Vector3(760, -500, 136));
		});
		PlayerInfo info = new PlayerInfo(2, 2, true);
		PlayerManager.addPlayer(info);
		new Team().addPlayer(info);
		UnityEngine.Host.RegisterResource("MainChars/AI Char", UnityEngine.Host.Asset("AI Char", go => Matches.Toto(go, typeof(MainCharAI))));
		MainChar ai = ((GameObject)Object.Instantiate(Resources.Load("MainChars/AI Char"))).GetComponent<MainChar>();
		ai.GetComponent<MultiPlayerInterface>().myPlayer = 2;
		ai.transform.position = new Vector3(150, -450, 136);
		PlayerManager.addChar(ai);
		World.Frames(1);
		GameMaster.caller.Call("set");
		// Landed between "set" and "go".
		Players.Land(ai, ground);
		GameMaster.caller.Call("go");
		bool dashed = false;
		for (int i = 0; i < 120; i++) { World.Frames(1); dashed |= ai.dashing; }
		Assert.True(dashed);
		// Within 20 of the coin at 760.
		Assert.InRange(ai.transform.position.x, 740f, 780f);

		coin.GetComponent<AIidentifier>().disappear();         // taken: the next coin shows up at the other end
		// This one lies by the first node, at x 150.
		Coin(new Vector3(160, -500, 136));
		World.Frames(150);
		Assert.InRange(ai.transform.position.x, 140f, 180f);

		// as GameHelper does now and then: from the players' node along the links, less the farther, the interest that
		// keeps a goat carrier away from them
		AIidentifier.propagate();
		Assert.True(nodes[1].propagatedInterestWithGoat < nodes[2].propagatedInterestWithGoat);
		Assert.True(nodes[2].propagatedInterestWithGoat < nodes[3].propagatedInterestWithGoat);
		// Even the farthest node still holds a negative interest.
		Assert.True(nodes[3].propagatedInterestWithGoat < 0);
		Assert.Empty(UnityEngine.Host.errors);
	}
}
