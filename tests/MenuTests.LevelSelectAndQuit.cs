using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// M10 level-select carousel, M14 attract mode and quit.
public partial class MenuTests
{
	// an empty world after the boot: Master started, the profile there, the session made, no player yet
	static GameStats Boot(string mode)
	{
		World.Fresh();
		GameObject s = World.Make("_stats", null, typeof(GameStats), typeof(SettingsStats), typeof(ProgressionStats));
		GameStats stats = Master.stats = s.GetComponent<GameStats>();
		stats.settingsStats = s.GetComponent<SettingsStats>();
		stats.progressionStats = s.GetComponent<ProgressionStats>();
		UI.started = false;
		FPI.instance.init();
		// This is set after FPI.instance.init, which makes the session it writes to.
		FPI.sessionStats.currentMode = mode;
		PlayerManager.playerInfos = new List<PlayerInfo>();
		PlayerManager.teams = new List<Team>();
		return stats;
	}

	// the carousel's thumbnail standing at x (0: the selected one)
	static CarousselItem Thumb(float x)
	{
		// A thumbnail counts if it is within 1 unit of x; with none there, this gives null.
		return Array.Find(Caroussel2.instance.GetComponentsInChildren<CarousselItem>(), i => Mathf.Abs(i.transform.localPosition.x - x) < 1);
	}

	/// <summary>
	/// tk2dBaseSprite covers both the plain and the sliced sprites.
	/// </summary>
	static string ChildSprite(Component c, string child) { return c.transform.FindChild(child).GetComponent<tk2dBaseSprite>().CurrentSprite.name; }

	[Fact]
	public void M10_CarouselTurnsWithTheArrowPadsAndShowsScoresLocksAndTokens()
	{
		// the start as the host plays it, on a fresh profile (Giga Geysers and Goat Gate Galore locked), the level select in the
		// "UI" scene: the boot hides its pages and brings the title
		World.Fresh();
		// Master, UI and the stub flag are reset so that Master.start below runs the whole boot.
		World.Set(typeof(Master), "started", false);
		Master.fromStub = UI.started = UI.exists = false;
		PlayerPrefs.DeleteAll();
		Menus.ForgetAchievements();
		Program.RegisterAssets(ui =>
		{
			foreach (string n in new[] { "sc_modeSelect", "pressStartLevel", "sc_debriefWall", "sc_debrief" }) World.Make(n, ui, typeof(Page));
			Menus.LevelSelect(ui);
		});
		Master.start();
		// 100 frames bring up the splash; the carousel stays inactive until the level select
		// opens.
		World.Frames(100);
		Assert.True(UI.getPage("sc_splash").shown);
		Assert.False(UI.getPage("caroussel").gameObject.activeSelf);
		Host.Build(Menus.GameSettings);
		GameStats stats = Master.stats;
		// This shows under Toto Temple's thumbnail with a thousands separator: "12,345".
		stats.progressionStats.levels[1].bestScore = 12345;
		// 4 of the 10 token parts that open Goat Gate Galore; one human, in Collector
		MissionMaster.incrementMission("tokenPartGained", 4);
		PlayerManager.playerInfos = new List<PlayerInfo>();
		PlayerManager.teams = new List<Team>();
		PlayerManager.addPlayer(new PlayerInfo(1, 1, false));
		MultiPlayerInterface.whichPlayerPressed = 1;
		FPI.sessionStats.currentMode = "Collector";
		World.Set(FPI.instance, "alreadyLevel", false);         // the level select not seen yet in this process
		LevelSelectButton left = GameObject.Find("arrowLeft").GetComponent<LevelSelectButton>(), right = GameObject.Find("arrowRight").GetComponent<LevelSelectButton>();
		CarousselComplement tokens = CarousselComplement.inst;

		// from the mode menu: the carousel opens on Toto Temple, its best score under it, Goat Gate Galore locked at its far left
		FPI.instance.gotoLevelSelectFromMode(null);
		Assert.Equal("level_01_toto", FPI.currentInfo.systemName);
		Assert.True(UI.getPage("sc_levelSelect").shown);
		World.Frames(20);
		Assert.True(UI.getPage("caroussel").shown);
		Assert.Equal("level_01_toto_training", ChildSprite(Thumb(0), "levelImg"));
		Assert.Equal("12,345", Thumb(0).GetComponentInChildren<tk2dTextMesh>().text);
		CarousselItem locked = Thumb(-1750);
		Assert.Equal("level_lock_tokens_english", ChildSprite(locked, "levelImg"));
		Assert.Equal(80f, locked.GetComponentInChildren<tk2dSlicedSprite>().dimensions.x, 3);
		Assert.False(Thumb(-925).transform.FindChild("levelHiScore").gameObject.activeSelf);
		// the token row: one per level, the medals of the best score, the locked level's padlock
		CarousselComplementItem[] row = tokens.GetComponentsInChildren<CarousselComplementItem>();
		Assert.Equal(9, row.Length);
		Assert.Equal("carToken_level_01_toto_002", ChildSprite(row[1], "token"));
		Assert.True(row[8].transform.FindChild("token/lock").gameObject.activeSelf);
		Assert.False(row[1].transform.FindChild("token/lock").gameObject.activeSelf);

		// dashing into the right pad turns once, however often it is hit during its cooldown
		right.touch(null, Vector3.zero);
		right.touch(null, Vector3.zero);
		// 40 frames let a turn finish; every turn below waits as long.
		World.Frames(40);
		Assert.Equal("level_02_tigertrap", FPI.currentInfo.systemName);
		Assert.True(UI.getPage("caroussel").shown);
		Assert.Equal("level_02_tigertrap", Thumb(0).levelName);
		Assert.Equal("level_04_jungle", Thumb(1750).levelName);
		// The selected level's token is scaled to 0.9 and the others to 0.65: row[2] is now
		// selected, and row[1] no longer is.
		Assert.Equal(0.9f, row[2].transform.FindChild("token").localScale.x, 3);
		Assert.Equal(0.65f, row[1].transform.FindChild("token").localScale.x, 3);
		// three to the left, wrapping past Random to the last level
		left.touch(null, Vector3.zero);
		World.Frames(40);
		left.touch(null, Vector3.zero);
		World.Frames(40);
		left.touch(null, Vector3.zero);
		World.Frames(40);
		Assert.Equal("level_10_teleport", FPI.currentInfo.systemName);
		// The same thumbnail object comes to the middle: turning moves the items rather than
		// making new ones.
		Assert.Same(locked, Thumb(0));
		Assert.Equal("level_06_volcano", Thumb(-1750).levelName);
		Assert.Equal("level_lock_shields_english", ChildSprite(Thumb(-1750), "levelImg"));
		// a level the profile has as done has no token in the row: turning onto it selects none
		Caroussel2.inf("level_13_BreedingNest").myStat().levelState = 2;
		// populate rebuilds the row after the level's state has changed.
		tokens.populate();
		left.touch(null, Vector3.zero);
		World.Frames(40);
		Assert.Equal("level_13_BreedingNest", FPI.currentInfo.systemName);
		Assert.Empty(Host.errors);
	}

	// the transition's exported animation: its "transit" event, then its end
	class TransitTimeline : Timeline
	{
		protected override void getFile()
		{
			// There are three frames: the "transit" event fires on the middle one, and the
			// timeline ends after the third.
			frames = new[] { new FrameInTransform[0], new FrameInTransform[0], new FrameInTransform[0] };
			instructions = new[] { null, new Instruction("event", "transit"), null };
			labels = new Dictionary<string, int>();
		}
	}

	// a colour's room of the character screen: the statue, the checkmarks, the join pads
	static void Room(Transform ui, int i)
	{
		Transform box = World.Make("charSelect" + i, ui).transform;
		Transform statue = World.Make("Statue", box, typeof(timeline_CharSelectStatueChange), typeof(TotoStatue)).transform;
		foreach (string part in new[] { "inside", "join_txt", "beam", "rays" }) World.Make(part, statue, typeof(MeshRenderer), typeof(tk2dSprite));
		World.Make("particles", statue, typeof(ParticleSystem));
		World.Make("JoinCheckMarkBox2", box);
		World.Make("JoinCheckMarkBox", box, typeof(JoinCheckmark));
		GameObject room = World.Make("sc_enterPlayer" + i, box);
		foreach (string b in new[] { "button_enter", "button_enter_demo", "button_enter_cpu" })
			World.Make("Manette", World.Make(b, room.transform, typeof(Puppet), typeof(CharSelectButton)).transform, typeof(tk2dSprite));
		World.Set(room.AddComponent<CharSelectRoom>(), "myIndex", i);
	}

	/// <summary>
	/// The key is down for exactly one frame, then up.
	/// </summary>
	static void Tap(KeyCode key) { Input.SetKey(key, true); World.Frames(1); Input.SetKey(key, false); }

	[Fact]
	public void M14_EscQuitsFromTheMenuAndAnHourIdleStartsAnAllComputerMysteryMatch()
	{
		Boot("Goat Chase");
		Master.eventMode = false;
		Host.quitRequested = false;
		World.Set(typeof(GameMaster), "helper", null);
		World.Set(FPI.instance, "interfacePuppetMaster", PuppetMaster.getStaticPuppet(ActiveState.Interface));
		Transition transition = null;
		Host.Build(() =>
		{
			Transform ui = World.Make("UI", null).transform;
			// The UI is kept through scene loads, since the attract mode loads a level below and
			// its pages are still checked afterwards.
			UnityEngine.Object.DontDestroyOnLoad(ui.gameObject);
			foreach (string n in ("attract,sc_levelSelect,goatoverlay,hud,sc_mainMenu,MainInterfaceParallax,sc_confirmQuit,pop_go,pop_go_collector,pop_blow," +
				"sc_debrief,sc_tuto_Collector,sc_tuto_Explosive Goat,sc_tuto_Team Explosive Goat,sc_tuto_Team Goat,sc_tuto_Goat Chase,sc_pause," +
				"sc_cameoList,sc_unlock_ai,sc_unlock_cameo,sc_unlock_level,cameoGauge,sc_unlock_mode,sc_settings_classicGame,pressBackSettings," +
				"DarkBG,DarkBG2,DarkBG3,DarkBG4,pop_hiScore,pressToSettings,sc_settings,sc_settings_explosiveGame,sc_settings_explosiveTeamGame," +
				"pressStartMode,pressStartChars,pressStartLevel,versusWarningGame,tournamentMini,tournamentFinal,tournamentWon," +
				"tournamentWonNoShowdown,escToQuit,sc_AdjustScreen,versusLost,Spotlight,coloredBG1,coloredBG2,coloredBG3,coloredBG4,versus," +
				"versus2,versus3,versusWarning,pressStart2,sc_noPageForBomb,pop_Winner,pop_finish,pop_finish2").Split(','))
				World.Make(n, ui, typeof(Page));
			// All four colours have a room, because the attract mode plays with four.
			for (int i = 1; i <= 4; i++) Room(ui, i);
			World.Make("debriefBomb", ui, typeof(BombModeDebriefer));
			GameObject target = World.Make("TargetChallenge", ui);
			Matches.Leader(target.transform);
			target.AddComponent<Puppet>();
			target.AddComponent<TargetChallengeMode>();
			transition = World.Make("transition", ui, typeof(TransitTimeline), typeof(Transition)).GetComponent<Transition>();
		});
		// The transition is inited only after the build, once its timeline exists.
		transition.init();
		// as FPI.beginReal does once the splash is there
		PuppetMaster.SetUpdate((Action)Delegate.CreateDelegate(typeof(Action), FPI.instance, "checkIfAction"), "checkIfAction");
		World.Frames(1);

		// ESC quits the game only where "escToQuit" is shown and the settings are not
		UI.getPage("escToQuit").show(true);
		UI.getPage("sc_settings").show(true);
		// With sc_settings shown as well, the quit press does nothing.
		Input.SetButton("quit", true); World.Frames(1); Input.SetButton("quit", false); World.Frames(1);
		Assert.False(Host.quitRequested);
		UI.getPage("sc_settings").hide(true);
		Input.SetButton("quit", true); World.Frames(1); Input.SetButton("quit", false);
		Assert.True(Host.quitRequested);
		// so does the menu's quit button
		Host.quitRequested = false;
		Button quit = World.Make("button_quit", null, typeof(Button)).GetComponent<Button>();
		quit.selectFunction = "quit";
		// The button is inited after selectFunction is set.
		quit.init();
		// The click arrives through SendMessage, as Unity's OnMouseDown would.
		quit.SendMessage("OnMouseDown");
		Assert.True(Host.quitRequested);
		Host.quitRequested = false;

		// each push on a pad puts the attract mode an hour (3600 frames) away
		Tap(KeyCode.Joystick1Button0);
		// The first tap comes at 0 and is followed by 3000 frames; the second tap restarts the
		// count, so 3500 more frames stay under 3600 and 200 more pass it (3700).
		World.Frames(3000);
		Tap(KeyCode.Joystick1Button0);
		World.Frames(3500);
		Assert.False(FPI.sessionStats.attractMode);
		World.Frames(200);
		Assert.True(FPI.sessionStats.attractMode);
		// The attract match runs on the random session, not on the menu's session.
		Assert.Same(FPI.randomSessionStats, FPI.sessionStats);
		Assert.True(UI.getPage("attract").shown);
		Assert.False(UI.getPage("escToQuit").shown);
		// all four colours play, each a computer; one match, in teams of two for a team mode
		Assert.Equal(4, PlayerManager.PlayingPlayers.Length);
		// Each computer plays under its own colour number.
		Assert.All(PlayerManager.playerInfos, p => Assert.True(p.isAI && p.player == p.color));
		Assert.Equal(1, FPI.sessionStats.numMatchesToWin);
		// A team mode makes two teams of two; any other mode makes one team per player.
		Assert.Equal(FPI.sessionStats.currentMode.Contains("Team") ? 2 : 4, PlayerManager.teams.Count);
		// a random open level is loaded
		Assert.Equal(FPI.currentInfo.systemName, Application.loadedLevelName);
		Assert.Equal("", FPI.currentInfo.key);
		// A random pick is always a real level, never the "random" entry.
		Assert.NotEqual("random", FPI.currentInfo.systemName);
		Assert.Empty(Host.errors);
	}
}
