using System;
using System.Collections.Generic;
using UnityEngine;

// What the match tests share (C9, C10, D*): the host's part of a level session. The "UI" scene's pages the match
// uses, the level scene, the prefabs.
static class Matches
{
	/// <summary>
	/// These names must match those the match looks up with UI.getPage and UI.getItem.
	/// </summary>
	public static readonly string[] pages = { "hud", "pop_go", "pop_go_collector", "pop_blow", "sc_pause", "pressToSettings", "sc_settings",
		"sc_confirmQuit", "DarkBG", "sc_debriefWall", "aiDiffCorner", "pop_finish", "pop_finish2", "sc_debrief", "versusWarningGame" };
	public static readonly string[] pooled = { "Coin", "explosion", "explosionArea", "particles/totoParticles", "particles/fireworkExpl",
		"particles/fireworkExpl2", "particles/fireworkExpl3", "GoatFollower", "GoatFollowerTeam", "GoatFollowerUnderwater", "simplePts",
		"powerup", "powerupPop", "SlashDash", "stealingExplosion" };

	/// <summary>
	/// This returns the layer of this name, naming the first unnamed slot from 8 up if it has none.
	/// For example, with 8 and 9 named, a new name gets 10.
	/// </summary>
	public static int Layer(string name)
	{
		int l = LayerMask.NameToLayer(name);
		for (int i = 8; l < 0; i++) if (LayerMask.LayerToName(i) == "") { LayerMask.SetLayerName(i, name); l = i; }
		return l;
	}

	// a fresh world: engine objects, and the statics the session keeps, as a new start of the game has them
	public static void Reset(string mode, params bool[] ai) { Reset(mode, null, ai); }

	// the same, with more of the "UI" scene built by more (under the UI root) before its objects wake
	public static void Reset(string mode, Action<Transform> more, params bool[] ai)
	{
		// The host is cleared first, so the Host.errors checks see only this test's errors.
		Host.Clear();
		Host.errors.Clear();
		World.Set(typeof(PuppetMaster), "staticPuppets", new Dictionary<ActiveState, Puppet>());
		World.Set(typeof(Puppet), "puppetMaster", null);
		World.Set(typeof(Puppet), "callers", new Dictionary<ActiveState, Caller>());
		World.Set(typeof(PuppetMaster), "caller", new Caller());
		// Both the game state and the play state start at Play.
		World.Set(typeof(PuppetMaster), "_gameState", ActiveState.Play);
		World.Set(typeof(PuppetMaster), "_playState", ActiveState.Play);
		World.Set(typeof(Master), "_caller", new Caller());
		// Master counts as started. UI does not until its pages have been hidden below.
		World.Set(typeof(Master), "started", true);
		FPI.unlockShow.Clear();
		World.Set(typeof(GameMaster), "_caller", null);
		World.Set(typeof(GameMaster), "helper", null);
		World.Set(typeof(UI), "started", false);
		World.Set(typeof(UI), "groups", new Dictionary<string, List<Page>>());
		World.Set(typeof(Pooled), "cache", new Dictionary<string, Stack<GameObject>>());
		World.Set(typeof(SpawnPoint), "pointsForStart", new List<SpawnPoint>());
		GameRanker.gameFinished = false;
		// The mode and current level are set after init, so init does not overwrite them.
		FPI.instance.init();
		FPI.sessionStats.currentMode = mode;
		FPI.currentInfo = FPI.levels[1];
		// The level is ended before the teams are wiped and the player list is replaced.
		PlayerManager.endLevel();
		PlayerManager.wipeTeams();
		PlayerManager.playerInfos = new List<PlayerInfo>();
		// There are always four player infos, numbered 1 to 4.
		for (int i = 1; i <= 4; i++) PlayerManager.addPlayer(new PlayerInfo(i, -1));
		// Each ai entry gives its own one-player team to player i + 1, with that ai flag. (false,
		// true) makes player 1 human and player 2 AI, and leaves players 3 and 4 without a team.
		for (int i = 0; i < ai.Length; i++) new Team().addPlayer(PlayerManager.playerInfos[i]);
		for (int i = 0; i < ai.Length; i++) PlayerManager.playerInfos[i].SetPlayerInfo(i + 1, ai[i]);

		GameObject stats = World.Make("_stats", null, typeof(GameStats), typeof(SettingsStats), typeof(ProgressionStats));
		Master.stats = stats.GetComponent<GameStats>();
		Master.stats.settingsStats = stats.GetComponent<SettingsStats>();
		Master.stats.progressionStats = stats.GetComponent<ProgressionStats>();
		// The tutorial is switched off.
		Master.stats.settingsStats.showTuto = false;
		World.Set(typeof(StatsCentral), "canSave", false);	// the profile store (StatsCentral) is not part of these worlds

		// Resources are registered before any scene builds, so the first instantiate by name finds
		// them.
		foreach (string name in pooled) Host.RegisterResource(name, Host.Asset(name, go => go.AddComponent<Pooled>()));
		Host.RegisterResource("PowerBox", Host.Asset("PowerBox", PowerBox));
		Host.RegisterResource("MainChars/MainChar", Host.Asset("MainChar", go => Toto(go, typeof(MainChar))));
		Host.RegisterResource("MainChars/AI Char", Host.Asset("AI Char", go => Toto(go, typeof(MainCharAI))));
		Host.RegisterScene("dummy", () => { });
		// The level scene has two BonusTargets at (640, 300, 0) and spawn points at x 200, 500,
		// 800 and 1100. The Initializer is made last.
		Host.RegisterScene("level_01_toto", () =>
		{
			foreach (string t in new[] { "Bonus_Cube_init", "Bonus_Cube" })
				World.Make(t, null, typeof(MeshRenderer), typeof(tk2dSprite), typeof(BonusTarget)).transform.position = new Vector3(640, 300, 0);
			World.Make("GameplayCam", null, typeof(Shaker));
			World.Make("cam", null, typeof(Camera), typeof(tk2dCamera), typeof(AdjustmentCamera));
			for (int i = 0; i < 4; i++) World.Make("spawn" + i, null, typeof(SpawnPoint)).transform.position = new Vector3(200 + 300 * i, 100, 0);
			World.Make("level", null, typeof(Initializer));
		});
		Host.Build(() =>
		{
			GameObject ui = World.Make("UI", null);
			// The UI survives level loads such as restart and "dummy".
			UnityEngine.Object.DontDestroyOnLoad(ui);
			foreach (string name in pages) World.Make(name, ui.transform, typeof(Page));
			// UI.getItem needs the pages already made above.
			World.Make("token", UI.getItem("pop_finish").transform, typeof(tk2dSprite));
			ReactionFunction hideGo = UI.getItem("pop_go").AddComponent<ReactionFunction>();
			hideGo.function = "hideGoAfterTime";
			World.Make("sound", ui.transform, typeof(Slider));
			// The shaker is the parent of the UI camera, so shaking moves the view.
			FPI.shaker = World.Make("UI Cam Shaker", ui.transform, typeof(Shaker)).GetComponent<Shaker>();
			World.Make("UI Cam", FPI.shaker.transform, typeof(Camera));
			World.Make("calibration", ui.transform, typeof(Camera), typeof(tk2dCamera), typeof(ControllerInterface), typeof(AdjustmentCamera));
			// One ranker is made per ranking HUD name.
			foreach (string name in new[] { "GameRanker", "GameRankerTeam", "GameRankerTeamBomb" }) Ranker(ui.transform, name);
			GameObject target = World.Make("TargetChallenge", ui.transform);
			Leader(target.transform);
			target.AddComponent<Puppet>();
			target.AddComponent<TargetChallengeMode>();
			World.Make("GoatPin", ui.transform, typeof(Puppet), typeof(GoatPin));
			World.Make("meter", World.Make("NextCameoUnlockGauge", ui.transform, typeof(Page), typeof(NextCameoUnlockGauge)).transform, typeof(tk2dSlicedSprite), typeof(Meter));
			// "more" runs inside Build, so its objects wake with the rest of the UI.
			if (more != null) more(ui.transform);
		});
		// as UI.begin does once the interface is there: pages hide, later ones start hidden
		Master.caller.Call("initOnBegin");
		// This is set only after "initOnBegin", so the pages hid as a begin would hide them.
		World.Set(typeof(UI), "started", true);
		// The interface's static puppet is read after the UI exists.
		FPI.instance.interfacePuppetMaster = PuppetMaster.getStaticPuppet(ActiveState.Interface);
		new CameoCollection();
	}

	// the in-game ranking HUD: four avatar slots and the leader bar
	public static GameObject Ranker(Transform parent, string name)
	{
		GameObject r = new GameObject(name);
		r.transform.parent = parent;
		for (int i = 1; i <= 4; i++)
		{
			GameObject slot = World.Make("ingameRanking" + i, r.transform, typeof(tk2dSprite), typeof(Puppet), typeof(Flasher), typeof(GameRankerTeamAvatar));
			foreach (string part in new[] { "player", "player1", "player2", "dead", "dead1", "dead2" }) World.Make(part, slot.transform, typeof(tk2dSprite));
		}
		Leader(r.transform);
		r.AddComponent<Puppet>();
		// Only "GameRankerTeamBomb" gets BombModeRanker, and it is added before GameRanker.
		if (name.Contains("Bomb")) r.AddComponent<BombModeRanker>();
		// GameRanker is added last, after its slots, leader bar and Puppet are in place.
		r.AddComponent<GameRanker>();
		return r;
	}

	public static void Leader(Transform hud)
	{
		GameObject leader = World.Make("leader", hud, typeof(tk2dSprite));
		World.Make("timeline", leader.transform, typeof(tk2dClippedSprite), typeof(Puppet), typeof(Flasher));
		World.Make("timeline2", leader.transform, typeof(tk2dClippedSprite), typeof(Puppet), typeof(Flasher));
		World.Make("points", leader.transform, typeof(tk2dTextMesh));
		World.Make("edge", leader.transform, typeof(MeshRenderer));
	}

	// the power box prefab: a block and its art
	public static void PowerBox(GameObject go)
	{
		go.AddComponent<BoxCollider>();
		go.AddComponent<Puppet>();
		go.AddComponent<AIPathNode>().isAI = true;
		go.AddComponent<Pooled>();
		World.Make("spark", go.transform, typeof(tk2dSprite));
		World.Make("shine", go.transform, typeof(MeshRenderer), typeof(tk2dSpriteAnimator));
		foreach (string part in new[] { "bgAppear", "frame", "bg" }) World.Make(part, go.transform, typeof(tk2dSlicedSprite));
		World.Make("center", go.transform, typeof(tk2dSprite));
		// BonusBlock is added after its parts exist.
		go.AddComponent<BonusBlock>();
	}

	// the player prefab: a toto with its colliders (named and layered as the code looks them up), pad and animations
	public static void Toto(GameObject go, Type kind)
	{
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<tk2dSprite>();
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<Puppet>();
		go.AddComponent<Flasher>();
		go.AddComponent<BlinkingFlashInvisible>();
		go.AddComponent<MultiPlayerInterface>();
		go.AddComponent<AIPathNode>().isAI = true;
		// "kind" must be MainChar or derive from it; otherwise this cast throws.
		MainChar mc = (MainChar)go.AddComponent(kind);
		// There are five entries each for anims, fonts and colors.
		mc.anims = new tk2dSpriteAnimation[5];
		mc.fonts = new tk2dFontData[5];
		mc.colors = new[] { Color.white, Color.white, Color.white, Color.white, Color.white };
		mc.dashLines = new[] { Host.Asset("dashLine", d => d.AddComponent<tk2dSprite>()).GetComponent<tk2dSprite>() };
		World.Make("Sphere", go.transform, typeof(SphereCollider));
		World.Make("collectorCollision", go.transform, typeof(SphereCollider));
		// Each collider is named and layered the same, so both name and layer lookups find it.
		foreach (string layer in new[] { "goatCollider", "attackCollision", "weakCollision" })
			World.Make(layer, go.transform, typeof(BoxCollider)).layer = Layer(layer);
	}

	// starts the level as FPI does and plays it until "go", listening to the session's events
	public static List<string> Play(params string[] events)
	{
		List<string> heard = new List<string>();
		GameMaster.startLevel("level_01_toto");
		World.Frames(1);
		foreach (string e in events) { string x = e; GameMaster.caller.Listen(x, () => heard.Add(x)); }
		World.Frames(200);
		return heard;
	}
}

// The menus' scene builders that tests of several screens share.
static class Menus
{
	// the cameo list of the "UI" scene with its frame, slider and pointer, and the cameo unlock popup
	public static void CameoPages(Transform ui)
	{
		GameObject list = World.Make("sc_cameoList", ui, typeof(Page), typeof(ControllerPage), typeof(CameoList));
		list.GetComponent<CameoList>().anims = new tk2dSpriteAnimation[0];
		// "notice" goes under "frame" (the slider's parent), so it is the slider's sibling.
		World.Make("notice", World.Make("slider", World.Make("frame", list.transform).transform).transform.parent);
		World.Make("inside", list.transform);
		// "text" sits under the inner of two nested "pointer" objects.
		World.Make("text", World.Make("pointer", World.Make("pointer", list.transform).transform).transform, typeof(tk2dTextMesh));
		World.Make("icon", World.Make("cadre", World.Make("sc_unlock_cameo", ui, typeof(Page)).transform).transform, typeof(tk2dSprite), typeof(CenteredImage));
	}

	// the game-mode menu of the "UI" scene: its mode panels (Goat Chase above, Team Explosive Goat below) and its team backdrop
	public static void ModeMenu(Transform ui)
	{
		Transform menu = World.Make("GameModeSelecter", ui, typeof(Page), typeof(Puppet), typeof(GameModeSelecter)).transform;
		menu.GetComponent<Puppet>().activeState = ActiveState.Interface;
		Mode(menu, "Goat Chase", 300);
		Mode(menu, "Team Explosive Goat", 200);
		World.Make("backgroundMulti", ui, typeof(tk2dClippedSprite));
		World.Make("vsBlock", World.Make("vs", ui).transform, typeof(tk2dClippedSprite));
	}

	// the achievements as the boot registers them (the level select shows the progress of those that open levels)
	public static void Achievements()
	{
		ForgetAchievements();
		// setAchievements is non-public, so it is reached by reflection on FPI.instance.
		typeof(FPI).GetMethod("setAchievements", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(FPI.instance, null);
	}

	// none registered yet, as on a fresh start of the program
	public static void ForgetAchievements()
	{
		// The saved missions are dropped along with the registered ones.
		PlayerPrefs.DeleteKey("missions");
		MissionMaster.achievementVOs = new Dictionary<string, AchievementVO>();
		MissionMaster.achievements = new AchievementSlot[0];
		World.Set(typeof(MissionMaster), "_caller", null);
	}

	// the level-select screen, under ui (null: at the top): the carousel and its thumbnails, the token row, the arrow pads;
	// the pooled token of the row
	public static void LevelSelect(Transform ui)
	{
		Host.RegisterResource("CarousselComplementItem", Host.Asset("CarousselComplementItem", go =>
		{
			go.AddComponent<Puppet>().activeState = ActiveState.Interface;
			World.Make("goat", go.transform, typeof(MeshRenderer));
			World.Make("lock", World.Make("token", go.transform, typeof(tk2dSprite)).transform);
			go.AddComponent<CarousselComplementItem>();
			go.AddComponent<Pooled>();
		}));
		GameObject thumb = Host.Asset("carousselItem", go =>
		{
			go.AddComponent<Puppet>().activeState = ActiveState.Interface;
			go.AddComponent<ColorUnifier>();
			GameObject meter = World.Make("holdBMeter1", World.Make("carousselMeter", go.transform).transform, typeof(tk2dSprite), typeof(Meter));
			World.Make("fill", meter.transform, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(200, 20);
			World.Make("levelImg", go.transform, typeof(tk2dSprite));
			World.Make("levelName", go.transform, typeof(tk2dSprite), typeof(TranslatorImage));
			World.Make("myHiScore", World.Make("levelHiScore", go.transform).transform, typeof(tk2dTextMesh));
			go.AddComponent<CarousselItem>();
		});
		World.Make("sc_levelSelect", ui, typeof(Page), typeof(ReactionFunction)).GetComponent<ReactionFunction>().function = "onShowLevelSelect";
		World.Make("buttonSettings", ui);
		GameObject car = World.Make("caroussel", ui, typeof(Page), typeof(Puppet));
		car.GetComponent<Puppet>().activeState = ActiveState.Interface;
		// originalSymbol is set through World.Set, and it is the thumbnail the carousel copies.
		World.Set(car.AddComponent<Caroussel2>(), "originalSymbol", thumb);
		World.Make("complement", ui, typeof(CarousselComplement));
		World.Make("gameSettingsButton", ui, typeof(tk2dSprite));
		LevelSelectButton left = World.Make("arrowLeft", ui, typeof(Puppet), typeof(LevelSelectButton)).GetComponent<LevelSelectButton>();
		LevelSelectButton right = World.Make("arrowRight", ui, typeof(Puppet), typeof(LevelSelectButton)).GetComponent<LevelSelectButton>();
		// Only the left arrow goes left; the right arrow keeps the default.
		World.Set(left, "goLeft", true);
		left.GetComponent<Puppet>().activeState = right.GetComponent<Puppet>().activeState = ActiveState.Interface;
	}

	// the game settings containers of the level select, made after the boot so that UI.begin does not init them
	public static void GameSettings()
	{
		foreach (string n in new[] { "matches_container", "points_container", "powers_container", "levelSelectContainer",
			"matchesExplosiveHeadHunt_container", "levelSelectContainerExplosive" }) World.Make(n, null, typeof(SettingsItem));
	}

	// a mode panel at height y, with its blank sprites
	static void Mode(Transform menu, string name, float y)
	{
		GameObject go = World.Make(name, menu, typeof(GameMode));
		go.transform.localPosition = new Vector3(0, y, 0);
		foreach (string part in new[] { "background", "icon1", "icon2", "label" })
			World.Make(part, go.transform, typeof(tk2dSprite), typeof(TranslatorImage)).GetComponent<tk2dSprite>().SetSprite("mode_" + part + "_0" + (4 - y / 100));
		World.Make("lock1", go.transform, typeof(MeshRenderer));
		World.Make("lock2", go.transform, typeof(MeshRenderer));
		go.GetComponent<GameMode>().minimumPlayers = 2;
		go.GetComponent<GameMode>().maximumPlayers = 4;
	}
}
