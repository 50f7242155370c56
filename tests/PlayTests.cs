using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// P1-P7: input, player registry, and the character of the "MainChars/MainChar" prefab in a level.
public class PlayTests
{
	static void SetStatic(Type t, string field, object value)
	{
		t.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}

	// P1: pads and the keyboard per player, dead zones, which player pressed; touch buttons; accelerometer
	[Fact]
	public void PadsKeyboardTouchAndTiltReachThePlayers()
	{
		Host.Clear();
		PlayerManager.everyoneCanInteract = false;
		PlayerManager.playerInfos = new List<PlayerInfo> { new PlayerInfo(1, 1), new PlayerInfo(2, 2, true), new PlayerInfo(3, 3) };
		MultiPlayerInterface p3 = World.Make("pad3", null, typeof(MultiPlayerInterface)).GetComponent<MultiPlayerInterface>();
		p3.myPlayer = 3;
		MultiPlayerInterface any = World.Make("any", null, typeof(MultiPlayerInterface)).GetComponent<MultiPlayerInterface>();

		Input.SetKey(KeyCode.Joystick3Button2, true);       // player 3 presses x
		Input.SetAxis("Joy3X", 0.2f);                       // inside the dead zone
		Input.SetAxis("Joy2Y", 0.9f);                       // player 2 is the computer
		Input.SetKey(KeyCode.Space, true);                  // keyboard a plays as player 1
		Assert.True(p3.GetButton(ControllerButton.x));
		Assert.False(p3.GetButton(ControllerButton.a));
		Assert.Equal(0f, p3.GetAxis(ControllerAxis.LeftStickX));
		Assert.True(any.GetButton(ControllerButton.a));
		Assert.Equal(1, MultiPlayerInterface.whichPlayerPressed);
		Assert.Equal(0f, any.GetAxis(ControllerAxis.LeftStickY));
		Assert.Equal(0.9f, MultiPlayerInterface.GetAxisStatic(ControllerAxis.LeftStickY));
		int who;
		Assert.True(MultiPlayerInterface.GetButtonStatic(ControllerButton.x, out who));
		Assert.Equal(3, who);
		Input.SetKey(KeyCode.Joystick3Button2, false);
		Input.SetKey(KeyCode.Space, false);
		Input.SetAxis("Joy3X", 0); Input.SetAxis("Joy2Y", 0);
		Input.SetKey(KeyCode.LeftArrow, true);              // second keyboard half: player 6, also player 2
		Assert.Equal(-1f, OuyaKeys.GetAxis(ControllerAxis.LeftStickX, 2));
		Assert.True(OuyaKeys.useKeyboard);
		Input.SetKey(KeyCode.LeftArrow, false);

		GameObject button = World.Make("jumpButton", null, typeof(SurfaceController));
		World.Frames(1);
		button.SendMessage("OnMouseDown");
		button.SendMessage("OnMouseDrag");
		Assert.True(SurfaceControls.GetButtonDown("jumpButton") && SurfaceControls.GetButton("jumpButton"));
		World.Frames(1);
		Assert.False(SurfaceControls.GetButtonDown("jumpButton"));
		Assert.True(SurfaceControls.GetButton("jumpButton"));

		Input.SetAcceleration(new Vector3(0.5f, -0.1f, 0.9f));
		Assert.Equal(new Vector3(1f, -0.14f, 0f), AccelControls.value);
		Input.SetAcceleration(new Vector3(0.02f, 0.02f, 1f));
		Assert.Equal(Vector3.zero, AccelControls.value);
		Input.SetAcceleration(Vector3.zero);
	}

	static void MasterRunning()
	{
		if (typeof(Master).GetField("_caller", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) == null) SetStatic(typeof(Master), "_caller", new Caller());
	}

	// P2: who plays (human or computer), in which team, and the teams ranked by points and by tokens
	[Fact]
	public void RegistersPlayersAndRanksTeams()
	{
		Host.Clear();
		MasterRunning();
		PlayerManager.everyoneCanInteract = false;
		PlayerManager.playerInfos = new List<PlayerInfo>();
		PlayerManager.wipeTeams();
		for (int c = 1; c <= 4; c++) PlayerManager.addPlayer(new PlayerInfo(c, -1));
		PlayerInfo blue = PlayerManager.getPlayerInfoFromColor(1), red = PlayerManager.getPlayerInfoFromColor(2);
		blue.SetPlayerInfo(1, false);
		red.SetPlayerInfo(2, true);
		Assert.Equal(2, PlayerManager.numPlayers);
		Assert.Equal(1, PlayerManager.numHumanPlayers);
		Assert.Equal(new List<int> { 3, 4 }, PlayerManager.availablePlayerSlots);
		Assert.Same(red, PlayerManager.theCompPlayer);
		Team t1 = new Team(), t2 = new Team();
		PlayerManager.addPlayerToTeam(0, blue);
		PlayerManager.addPlayerToTeam(1, red);
		Assert.Same(t2, PlayerManager.getTeamFromPlayer(2));
		Assert.Same(t1, PlayerManager.getTeamFromColor(1));
		blue.mChar = Host.Asset("blue", g => g.AddComponent<MainChar>()).GetComponent<MainChar>();
		red.mChar = Host.Asset("red", g => g.AddComponent<MainChar>()).GetComponent<MainChar>();
		blue.mChar.points = 100;
		red.mChar.points = 300;
		bool change;
		Assert.Equal(new[] { t2, t1 }, PlayerManager.ScorePointsRanks(out change));
		Assert.Same(t2, PlayerManager.bestScoreTeam);
		t1.tokens.Add("level_01");
		Assert.Same(t1, PlayerManager.OverallPointsRanks(out change)[0]);
		t2.tokens.AddRange(new[] { "level_02", "level_03" });
		Assert.Equal(new[] { t2, t1 }, PlayerManager.OverallPointsRanks(out change));
		Assert.True(change);
	}

	// a level for the characters: the game's layers, a clean registry, Collector rules, the gameplay camera
	static void Level()
	{
		Host.Clear();
		Host.errors.Clear();
		foreach (string l in new[] { "11attackCollision", "12weakCollision", "15ground", "18goatCollider" })
			LayerMask.SetLayerName(int.Parse(l.Substring(0, 2)), l.Substring(2));
		SetStatic(typeof(GameMaster), "_caller", null);
		MasterRunning();
		PuppetMaster.gameState = ActiveState.Play;
		PlayerManager.playerInfos = new List<PlayerInfo>();
		PlayerManager.teams = new List<Team>();
		PlayerManager.allChars = new MainChar[0];
		AIPathNode.nodes0 = null;
		MainChar.startDelay = 0;
		FPI.currentInfo = null;
		FPI.sessionStats = new SessionStats { currentMode = "Collector" };
		GameMaster.camShaker = World.Make("GameplayCam", null, typeof(Shaker)).GetComponent<Shaker>();
		for (int i = 1; i < 4; i++)
			Host.RegisterResource("particles/dust/dustParticleMC_" + i, Host.Asset("dust", g => { g.AddComponent<Pooled>(); g.AddComponent<Puppet>(); g.AddComponent<NormalParticleExplosion>(); }));
	}

	static GameObject Box(string name, int layer, Vector3 pos, Vector3 size)
	{
		GameObject go = World.Make(name, null, typeof(BoxCollider));
		go.layer = layer;
		go.transform.position = pos;
		go.GetComponent<BoxCollider>().size = size;
		return go;
	}

	// the "MainChars/MainChar" prefab as GameHelper spawns it for a human player, dropped in by "set", playing from "go"
	static MainChar Spawn(int player, Vector3 pos, GameObject ground)
	{
		PlayerManager.addPlayer(new PlayerInfo(player, player));
		MainChar mc = null;
		Host.Build(() =>
		{
			GameObject go = World.Make("MainChar", null, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(MultiPlayerInterface), typeof(BoxCollider), typeof(Rigidbody), typeof(AIPathNode));
			go.transform.position = pos;
			go.GetComponent<BoxCollider>().size = new Vector3(20, 30, 20);
			go.rigidbody.useGravity = false;
			go.GetComponent<MultiPlayerInterface>().myPlayer = player;
			go.GetComponent<AIPathNode>().isAI = true;
			foreach (string n in new[] { "attackCollision", "weakCollision", "goatCollider" })
				World.Make(n, go.transform, typeof(ColliderContainer)).AddComponent<BoxCollider>().gameObject.layer = LayerMask.NameToLayer(n);
			World.Make("collectorCollision", go.transform, typeof(SphereCollider));
			World.Make("Sphere", go.transform, typeof(SphereCollider));
			mc = go.AddComponent<MainChar>();
			tk2dSpriteAnimation anims = World.Make("anims", go.transform, typeof(tk2dSpriteAnimation)).GetComponent<tk2dSpriteAnimation>();
			tk2dFontData font = World.Make("font", go.transform, typeof(tk2dFontData)).GetComponent<tk2dFontData>();
			mc.anims = new[] { anims, anims, anims, anims, anims };
			mc.fonts = new[] { font, font, font, font, font };
			mc.colors = new Color[5];
			mc.dashLines = new[] { Host.Asset("dashLine", g => g.AddComponent<tk2dSprite>()).GetComponent<tk2dSprite>() };
		});
		PlayerManager.addChar(mc);
		World.Frames(1);
		GameMaster.caller.Call("set");
		Land(mc, ground);
		GameMaster.caller.Call("go");
		return mc;
	}

	// frames until the character falls onto the ground, then the contact, resting on it as the physics would
	static void Land(MainChar mc, GameObject ground)
	{
		float top = ground.collider.bounds.max.y + 15;
		for (int i = 0; i < 200 && (mc.vY > 0 || mc.transform.position.y - top > -mc.rigidbody.velocity.y / 60f); i++) World.Frames(1);
		mc.transform.position = new Vector3(mc.transform.position.x, top, mc.transform.position.z);
		mc.SendMessage("OnCollisionEnter", new Collision(ground.collider));
	}

	static string Anim(MainChar mc) { return mc.GetComponent<tk2dSpriteAnimator>().CurrentClip.name; }

	// P3: the stick walks, A jumps, the character lands where the ground is and stays in the arena
	[Fact]
	public void WalksJumpsAndLandsOnTheGround()
	{
		Level();
		GameObject ground = Box("ground", 15, new Vector3(640, -600, 136), new Vector3(1200, 40, 40));
		MainChar mc = Spawn(1, new Vector3(1180, -565, 136), ground);
		Assert.True(mc.onGround);
		Input.SetAxis("Joy1X", 1f);
		World.Frames(20);
		Assert.Equal("walk", Anim(mc));
		Assert.True(mc.looksStraight);
		Assert.Equal(1240f, mc.transform.position.x);
		Input.SetAxis("Joy1X", 0f);
		float y = mc.transform.position.y;
		Input.SetKey(KeyCode.Joystick1Button0, true);
		World.Frames(10);
		Input.SetKey(KeyCode.Joystick1Button0, false);
		Assert.False(mc.onGround);
		Assert.True(mc.transform.position.y > y + 20);
		Assert.Equal("jump", Anim(mc));
		Land(mc, ground);
		Assert.True(mc.onGround);
		World.Frames(1);
		Assert.Equal("idle", Anim(mc));
		Assert.Empty(Host.errors);
	}

	// frames until the dashing character reaches the block, then the contact
	static void Hit(MainChar mc, GameObject block)
	{
		for (int i = 0; i < 100 && !mc.collider.bounds.Intersects(block.collider.bounds); i++) World.Frames(1);
		mc.SendMessage("OnCollisionEnter", new Collision(block.collider));
	}

	// P4: X dashes the way the stick points (snapped to an axis), a Bouncer sends the dash back, a wall ends it
	[Fact]
	public void DashesBouncesAndStopsOnAWall()
	{
		Level();
		GameObject ground = Box("ground", 15, new Vector3(640, -600, 136), new Vector3(1200, 40, 40));
		GameObject bouncer = Box("bouncer", 15, new Vector3(420, -560, 136), new Vector3(20, 100, 40));
		bouncer.AddComponent<Bouncer>();
		GameObject wall = Box("wall", 15, new Vector3(150, -560, 136), new Vector3(20, 100, 40));
		MainChar mc = Spawn(1, new Vector3(300, -565, 136), ground);
		Input.SetAxis("Joy1X", 0.8f);
		Input.SetAxis("Joy1Y", -0.4f);
		Input.SetKey(KeyCode.Joystick1Button2, true);
		World.Frames(7);
		Input.SetKey(KeyCode.Joystick1Button2, false);
		Input.SetAxis("Joy1X", 0f);
		Input.SetAxis("Joy1Y", 0f);
		Assert.True(mc.dashing);
		Assert.Equal(new Vector3(950, 0, 0), mc.rigidbody.velocity);
		Assert.Equal("dash", Anim(mc));
		Assert.True(mc.myDashLine.renderer.enabled);
		Assert.True(mc.transform.FindChild("attackCollision").collider.enabled);
		Hit(mc, bouncer);
		World.Frames(2);
		Assert.True(mc.dashing);
		Assert.True(mc.rigidbody.velocity.x < -900);
		Hit(mc, wall);
		Assert.False(mc.dashing);
		Assert.False(mc.myDashLine.renderer.enabled);
		Assert.False(mc.transform.FindChild("attackCollision").collider.enabled);
		World.Frames(5);
		Assert.True(mc.physicsAffected);
		Assert.Empty(Host.errors);
	}
}
