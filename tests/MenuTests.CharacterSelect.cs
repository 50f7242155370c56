using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// M7 character select, M8 team select and "Set Teams": the menu's totos (MainChars of the interface) dash on the rooms' pads and walk to the team clips.
public partial class MenuTests
{
	// the "UI" scene after the boot: Master started, the profile there, its pages as given; the scene's objects built as it loads,
	// started (three frames: the carousel makes its thumbnails in its second), then hidden and inited as UI.begin does
	static void Boot(Action<Transform> build, params string[] pages)
	{
		World.Fresh();
		// UI keeps toInit as static state; a new list keeps an earlier test's entries out of this
		// one.
		World.Set(typeof(UI), "toInit", new List<UI>());
		GameObject s = World.Make("_stats", null, typeof(GameStats), typeof(SettingsStats), typeof(ProgressionStats));
		Master.stats = s.GetComponent<GameStats>();
		Master.stats.settingsStats = s.GetComponent<SettingsStats>();
		Master.stats.progressionStats = s.GetComponent<ProgressionStats>();
		Master.eventMode = false;
		FPI.instance.init();
		PlayerManager.playerInfos = new List<PlayerInfo>();
		PlayerManager.teams = new List<Team>();
		// The floor boxes and the join pads are put on layer 15, so it must be named "ground"
		// before they are made.
		LayerMask.SetLayerName(15, "ground");
		FPI.shaker = World.Make("UI Cam Shaker", null, typeof(Shaker)).GetComponent<Shaker>();
		Players.Prefab("raysMiniChangeColor", typeof(MiniRaysChangeColor));
		Players.Prefab("PlayerPointer", typeof(PlayerPointer));
		// i runs 1 to 3: dustParticleMC_1, _2 and _3.
		for (int i = 1; i < 4; i++) Players.Prefab("particles/dust/dustParticleMC_" + i, typeof(NormalParticleExplosion));
		// Stays false while the scene builds and runs its first three frames; it is set true only
		// after them.
		UI.started = false;
		GameObject root = null;
		// Pages are made before build runs, because the build callbacks look them up by name (M7
		// takes "sc_mainMenu" with UI.getItem).
		Host.Build(() =>
		{
			root = new GameObject("UI");
			foreach (string p in pages) World.Make(p, root.transform, typeof(Page));
			build(root.transform);
		});
		World.Frames(3);
		UI.started = true;
		Master.caller.Call("initOnBegin");
		// true includes inactive objects, so the hidden pages are inited as well.
		foreach (UI ui in root.GetComponentsInChildren<UI>(true)) ui.init();
	}

	// a toto of the menu for the pad of the player, above the floor of the page (top at y = -20)
	static MainChar Toto(Transform page, int player, float x)
	{
		MainChar mc = Players.Toto(World.Make("toto" + player, page));
		mc.GetComponent<Puppet>().activeState = ActiveState.Interface;
		// The toto answers to this pad: Dash and Walk drive player 1's toto with Joy1X and player
		// 2's with Joy2X.
		mc.GetComponent<MultiPlayerInterface>().myPlayer = player;
		mc.transform.position = new Vector3(x, 0, 0);
		return mc;
	}

	// a colour's room of the character screen: the statue, the checkmarks, the join pads (walls of the room at x)
	static CharSelectRoom Room(Transform page, int i, float x)
	{
		Transform box = World.Make("charSelect" + i, page).transform;
		Transform statue = World.Make("Statue", box, typeof(timeline_CharSelectStatueChange), typeof(TotoStatue)).transform;
		foreach (string part in new[] { "inside", "beam", "rays" }) World.Make(part, statue, typeof(MeshRenderer), typeof(tk2dSprite));
		World.Make("glow", statue.FindChild("rays"), typeof(tk2dSprite));
		World.Make("join_txt", statue, typeof(tk2dTextMesh));
		World.Make("particles", statue, typeof(ParticleSystem));
		// M7 reads these pose names back from Statue/inside when the statue lights up or goes
		// idle.
		World.Set(statue.GetComponent<TotoStatue>(), "activePose", "statue_active");
		World.Set(statue.GetComponent<TotoStatue>(), "idlePose", "statue_idle");
		World.Make("JoinCheckMarkBox2", box);
		World.Make("JoinCheckMarkBox", box, typeof(JoinCheckmark));
		GameObject room = World.Make("sc_enterPlayer" + i, box);
		foreach (string b in new[] { "button_enter", "button_enter_demo", "button_enter_cpu" })
		{
			GameObject pad = World.Make(b, room.transform, typeof(Puppet), typeof(BoxCollider), typeof(CharSelectButton));
			pad.GetComponent<Puppet>().activeState = ActiveState.Interface;
			// Layer 15 is the one named "ground" in Boot.
			pad.layer = 15;
			pad.GetComponent<BoxCollider>().size = new Vector3(20, 200, 40);
			// Only the computer pad sits 40 to the right; the human and demo pads share the room's
			// centre.
			pad.transform.localPosition = new Vector3(b == "button_enter_cpu" ? 40 : 0, 0, 0);
			World.Make("Manette", pad.transform, typeof(tk2dSprite));
		}
		// The box is placed only after its children are made, so the statue and the pads move with
		// it to x.
		box.position = new Vector3(x, 0, 0);
		CharSelectRoom r = room.AddComponent<CharSelectRoom>();
		// myIndex is the room's colour: M7 takes room 2's slot with getPlayerInfoFromColor(2) and
		// calls it red.
		r.myIndex = i;
		return r;
	}

	// the toto dashes the way the stick points into the pad (the contact delivered when they meet), then lands again
	static void Dash(MainChar mc, GameObject pad, float x)
	{
		Players.Land(mc, UI.getItem("floor"));
		Input.SetAxis("Joy1X", x);
		// Button 2 is held with the stick for 7 frames, and both are let go before the contact, so
		// the next step starts from rest.
		Input.SetKey(KeyCode.Joystick1Button2, true);
		World.Frames(7);
		Input.SetKey(KeyCode.Joystick1Button2, false);
		Input.SetAxis("Joy1X", 0);
		Players.Hit(mc, pad);
		World.Frames(60);
	}

	/// <summary>
	/// c is the room, so the path is read from its parent, the charSelect box: "Statue/inside" is
	/// the statue of that box.
	/// </summary>
	static string BoxSprite(Component c, string path) { return c.transform.parent.FindChild(path).GetComponent<tk2dSprite>().CurrentSprite.name; }

	[Fact]
	public void M7_TotosJoinAndQuitTheRoomsAsHumansAndComputers()
	{
		MainChar mc = null;
		CharSelectRoom blue = null, red = null;
		Boot(ui =>
		{
			Transform menu = UI.getItem("sc_mainMenu").transform;
			// A centre y of -40 and a height of 40 put the top at -40 + 40 / 2 = -20.
			Players.Box("floor", 15, new Vector3(640, -40, 0), new Vector3(1280, 40, 40)).transform.parent = menu;
			// The toto stands at 640, between blue's room at 400 and red's at 880: a stick at 1
			// dashes to red, at -1 to blue.
			mc = Toto(menu, 1, 640);
			mc.charSelectScreen = true;
			blue = Room(menu, 1, 400);
			red = Room(menu, 2, 880);
		}, "MainInterfaceParallax", "sc_debriefWall", "DarkBG", "sc_pause", "sc_mainMenu", "pressStartChars", "sc_splash", "pop_introToto", "escToQuit");
		World.Set(FPI.instance, "mainInterface", UI.getItem("MainInterfaceParallax").transform);
		World.Set(FPI.instance, "instantTransition", false);
		FPI.isThereAFloatingGoat = true;

		// from the title: the screen slides to the rooms, a free colour slot per room
		FPI.instance.gotoCharSelect(null);
		World.Frames(140);
		// There are two slots because only two rooms are built; a player of -1 means no pad holds
		// the slot.
		Assert.Equal(2, PlayerManager.playerInfos.Count);
		Assert.True(PlayerManager.playerInfos.TrueForAll(p => p.player == -1));

		// player 1 dashes on red's pad: red is player 1's, the statue lights up, the checkmark comes, "press start" shows
		Dash(mc, red.transform.FindChild("button_enter").gameObject, 1);
		PlayerInfo redSlot = PlayerManager.getPlayerInfoFromColor(2);
		Assert.Equal(1, redSlot.player);
		Assert.False(redSlot.isAI);
		Assert.Same(red, mc.myRoom);
		Assert.True(UI.getPage("pressStartChars").shown);
		Assert.Equal("statue_active", BoxSprite(red, "Statue/inside"));
		Assert.Equal("dash_red", mc.myDashLine.CurrentSprite.name);
		Transform check = red.transform.parent.FindChild("JoinCheckMarkBox");
		Assert.True(check.gameObject.activeSelf);
		Assert.Equal(0f, check.localPosition.y, 1);

		// then on blue's computer pad: blue is a computer's, its statue and second checkmark say so
		Dash(mc, blue.transform.FindChild("button_enter_cpu").gameObject, -1);
		Assert.True(PlayerManager.getPlayerInfoFromColor(1).isAI);
		// A computer's slot holds no pad: player stays -1 while isAI is true.
		Assert.Equal(-1, PlayerManager.getPlayerInfoFromColor(1).player);
		Assert.Equal("statue_active_cpu", BoxSprite(blue, "Statue/inside"));
		Assert.True(blue.transform.parent.FindChild("JoinCheckMarkBox2").gameObject.activeSelf);
		// Joining a room for a computer leaves the toto in its own room.
		Assert.Same(red, mc.myRoom);

		// red's pad is now its quit pad: player 1 leaves red, nobody human is left
		Dash(mc, red.transform.FindChild("button_enter").gameObject, 1);
		Assert.Equal(-1, redSlot.player);
		Assert.Null(mc.myRoom);
		Assert.False(UI.getPage("pressStartChars").shown);
		Assert.Equal("statue_idle", BoxSprite(red, "Statue/inside"));
		Assert.False(check.gameObject.activeSelf);
		Assert.Empty(Host.errors);
	}

	// players 1 and 2 hold their sticks while the totos walk on the floor (resting on it as the physics would)
	static void Walk(float x1, float x2, int frames, params MainChar[] totos)
	{
		Input.SetAxis("Joy1X", x1); Input.SetAxis("Joy2X", x2);
		for (int i = 0; i < frames; i++)
		{
			World.Frames(1);
			// The clamp is applied after each frame, so every frame starts with the totos at or
			// above y -5.
			foreach (MainChar mc in totos) if (mc.transform.position.y < -5) mc.transform.position = new Vector3(mc.transform.position.x, -5, 0);
		}
		// The sticks go back to 0, so the next Walk starts with the totos still.
		Input.SetAxis("Joy1X", 0); Input.SetAxis("Joy2X", 0);
	}

	[Fact]
	public void M8_BadgesFollowTheTotosToTheTeamClipsAndTheTeamsAreGoodWhenAllAreIn()
	{
		MainChar one = null, two = null;
		Boot(ui =>
		{
			Menus.ModeMenu(ui);
			Menus.LevelSelect(null);
			Menus.GameSettings();
			Transform page = UI.getItem("sc_modeSelect").transform;
			ReactionFunction onShow = page.gameObject.AddComponent<ReactionFunction>();
			onShow.function = "onShowGameMode";
			World.Set(onShow, "trigger", ReactionTrigger.Show);
			Players.Box("floor", 15, new Vector3(640, -40, 0), new Vector3(1280, 40, 40)).transform.parent = page;
			one = Toto(page, 1, 600);
			two = Toto(page, 2, 700);
			foreach (string clip in new[] { "team1-1", "team1-2", "team2-1", "team2-2" })
				World.Make(clip, ui).transform.position = new Vector3(clip[4] == '1' ? 300 : 980, clip[6] == '1' ? 400 : 350, 0);
		}, "escToQuit", "pressToSettings", "sc_modeSelect", "sc_mainMenu", "pressStartMode", "GameModeSelecter2", "sc_debriefWall", "sc_debrief", "MainInterfaceParallax");
		GameObject badge = Players.Prefab("teamSelecter", typeof(TeamSelecter));
		badge.GetComponent<Puppet>().activeState = ActiveState.Interface;
		// as FPI.begin finds them
		TeamSelecter.teams = new[] { new[] { UI.getItem("team1-1").transform, UI.getItem("team1-2").transform }, new[] { UI.getItem("team2-1").transform, UI.getItem("team2-2").transform } };
		// teamAssoc is static and outlives earlier tests, so it is emptied here.
		TeamSelecter.teamAssoc.Clear();
		Menus.Achievements();
		World.Set(FPI.instance, "mainInterface", UI.getItem("MainInterfaceParallax").transform);
		// two humans took blue and red on the character screen
		for (int c = 1; c <= 4; c++) PlayerManager.addPlayer(new PlayerInfo(c, c <= 2 ? c : -1, false));
		PlayerManager.everyoneCanInteract = true;
		MultiPlayerInterface.whichPlayerPressed = 1;

		// the character screen's "proceed": the mode menu slides in with the players' totos; a team mode opens the team select
		FPI.instance.gotoModeSelectFromCharScreen(null);
		World.Frames(140);
		// The totos are landed only after the 140-frame slide has brought them onto the page.
		Players.Land(one, UI.getItem("floor"));
		Players.Land(two, UI.getItem("floor"));
		// One step from the first mode reaches Team Explosive Goat, a team mode, which brings out
		// the badges.
		FPI.instance.selectNextMode();
		Walk(0, 0, 60, one, two);
		Assert.Equal("Team Explosive Goat", FPI.sessionStats.currentMode);
		Assert.False(UI.getPage("pressStartMode").shown);
		TeamSelecter[] badges = UnityEngine.Object.FindObjectsOfType<TeamSelecter>();
		// There is one badge per human; the two empty slots get none.
		Assert.Equal(2, badges.Length);
		TeamSelecter b1 = Array.Find(badges, b => b.myChar == 1), b2 = Array.Find(badges, b => b.myChar == 2);
		Assert.Equal("ranking1", b1.GetComponent<tk2dSprite>().CurrentSprite.name);
		// Before any walk, the badge stands at its toto's x, 600.
		Assert.Equal(600f, b1.transform.position.x, 0);

		// blue walks left, red right: their badges go to a clip of each team, and the teams are good
		Walk(-1, 1, 40, one, two);
		Walk(0, 0, 30, one, two);
		Assert.Same(UI.getItem("team1-1").transform, b1.myClip);
		Assert.Same(UI.getItem("team2-1").transform, b2.myClip);
		// On a clip the badge takes the clip's x, 300, not the toto's.
		Assert.Equal(300f, b1.transform.position.x, 0);
		Assert.True(TeamSelecter.goodTeams);
		Assert.True(UI.getPage("pressStartMode").shown);

		// red comes back to the middle: its badge follows it again, the teams are not good and the menu does not go on
		Walk(0, -1, 45, one, two);
		Walk(0, 0, 30, one, two);
		Assert.Null(b2.myClip);
		// Off the clips, the badge stays within 5 of its toto's x.
		Assert.InRange(b2.transform.position.x - two.transform.position.x, -5, 5);
		Assert.False(TeamSelecter.goodTeams);
		Assert.False(UI.getPage("pressStartMode").shown);
		// Proceeding with bad teams leaves the mode page up and makes no team.
		FPI.instance.gotoLevelSelectFromMode(null);
		Assert.True(UI.getPage("sc_modeSelect").shown);
		Assert.Empty(PlayerManager.teams);

		// red goes right again: the teams are good, "proceed" ("Set Teams") makes them from the totos' sides, the levels come
		Walk(0, 1, 40, one, two);
		Walk(0, 0, 30, one, two);
		FPI.instance.gotoLevelSelectFromMode(null);
		Assert.Equal(2, PlayerManager.teams.Count);
		// Team order follows TeamSelecter.teams: player 1 walked to team 1's clip, and player 2 to
		// team 2's.
		Assert.Equal(new[] { PlayerManager.getPlayerInfoFromPlayer(1) }, PlayerManager.teams[0].players);
		Assert.Equal(new[] { PlayerManager.getPlayerInfoFromPlayer(2) }, PlayerManager.teams[1].players);
		Assert.True(UI.getPage("sc_levelSelect").shown);
		Assert.False(UI.getPage("sc_modeSelect").shown);
		Assert.Empty(Host.errors);
	}
}
