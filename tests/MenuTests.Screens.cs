/*
 * Drives menu-side features end to end in a scripted Unity world. Each test boots an empty profile
 * through Boot, builds the scene objects it needs inside UnityEngine.Host.Build, advances frames
 * with World.Frames, and feeds the stick, keys and typed text through Input. The helpers reset
 * static state that outlives a test, such as MissionMaster's tables, the GameMaster caller and
 * PlayerManager's lists. They reach private members by reflection through World.Set and Fpi. Every
 * test ends by asserting that UnityEngine.Host.errors is empty, so an error logged during any
 * frame fails it even when the other assertions hold.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// M9, M11-M13, M15, M16: game-mode menu, cameos, missions, calibration, pause, gauges.
public partial class MenuTests
{
	/// <summary>
	/// Covers public and non-public, static and instance members, so a lookup finds any declared
	/// method whatever its access or whether it is static.
	/// </summary>
	const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Calls an FPI method by name through reflection, with FPI.instance as the target, which is
	/// ignored for a static method. An unknown name makes GetMethod return null and the Invoke call
	/// throw. An overloaded name makes GetMethod throw. An exception inside the method comes back
	/// wrapped in TargetInvocationException.
	/// </summary>
	static object Fpi(string method, params object[] args) { return typeof(FPI).GetMethod(method, Any).Invoke(FPI.instance, args); }

	// an empty world in which the boot has run: Master started, the profile ("_stats") there, FPI's session made
	static GameStats Boot()
	{
		World.Fresh();
		// One object carries the whole profile; its stats components sit side by side and are
		// wired to GameStats by hand on the next lines.
		GameObject s = World.Make("_stats", null, typeof(StatsCentral), typeof(GameStats), typeof(SettingsStats), typeof(ProgressionStats), typeof(PrefabIdentifier));
		GameStats stats = s.GetComponent<GameStats>();
		stats.settingsStats = s.GetComponent<SettingsStats>();
		stats.progressionStats = s.GetComponent<ProgressionStats>();
		// Master.stats and UI.started are set before FPI.instance.init runs, so init finds this
		// test's profile rather than one left by an earlier test.
		Master.stats = stats;
		UI.started = false;
		FPI.instance.init();
		return stats;
	}

	// the achievements as the boot registers them (FPI.begin2 -> setAchievements), on a fresh start of the program
	static void StartAchievements()
	{
		// The static tables are emptied and MissionMaster's private caller is nulled, so
		// setAchievements rebuilds every entry as a first start would, with nothing carried over
		// from an earlier test.
		MissionMaster.achievementVOs = new Dictionary<string, AchievementVO>();
		MissionMaster.achievements = new AchievementSlot[0];
		World.Set(typeof(MissionMaster), "_caller", null);
		Fpi("setAchievements");
	}

	/// <summary>
	/// Checks four things: mission progress reaches GameCenterShell, finishing an achievement
	/// unlocks its reward key and level, saved progress is read back after a simulated restart
	/// without completing again, and the achievements page takes over its group. PlayerPrefs and
	/// the shell lists are static, so they are cleared first.
	/// </summary>
	[Fact]
	public void M12_AchievementsProgressCompleteUnlockAndComeBackAfterARestart()
	{
		GameStats stats = Boot();
		PlayerPrefs.DeleteKey("missions");
		GameCenterShell.completed.Clear();
		GameCenterShell.progress.Clear();
		StartAchievements();

		// three shield pops (MainChar), a tournament with 3 then 1 purple medals (FPI.showMedalsForReal)
		for (int i = 0; i < 3; i++) MissionMaster.incrementMission("shieldPop", 1);
		MissionMaster.testMissionWithValue("niceGame", 3);
		// After three shield pops and a value of 3, both tracked entries report 3 and nothing is
		// unlocked; the later value of 1 is what completes entry 7.
		Assert.Equal(3, GameCenterShell.progress[6]);
		Assert.Equal(3, GameCenterShell.progress[7]);
		Assert.DoesNotContain("rabidbats", stats.progressionStats.unlockKeys);
		MissionMaster.testMissionWithValue("niceGame", 1);
		Assert.Equal(new[] { 7 }, GameCenterShell.completed);
		Assert.Contains("rabidbats", stats.progressionStats.unlockKeys);
		Assert.Contains("level_rabidbats", FPI.unlockShow);

		// saved with the profile, read back by the next start
		MissionMaster.save();
		// A second StartAchievements stands for the restart, rebuilding the tables from the saved
		// "missions" data. A later value of 0 must leave the completed list at the single 7, so a
		// finished achievement is not reported twice.
		StartAchievements();
		Assert.Equal(3, MissionMaster.achievementVOs["DEFENSIVE STANCE"].advancement);
		Assert.Equal(MissionStatus.finished, MissionMaster.achievementVOs["NICE GAME!"].missionStatus);
		MissionMaster.testMissionWithValue("niceGame", 0);
		Assert.Equal(new[] { 7 }, GameCenterShell.completed);

		// the achievements page shown at once hides the other pages of its group
		Page other = null;
		MissionPage page = null;
		// The pages are made inside Host.Build, then init and show are called by hand. The
		// achievements page is shown second, and because both pages share the "menu" group, only
		// it stays shown.
		UnityEngine.Host.Build(() =>
		{
			other = World.Make("sc_credits", null, typeof(Page)).GetComponent<Page>();
			page = World.Make("sc_achievements", null, typeof(MissionPage)).GetComponent<MissionPage>();
			other.group = page.group = "menu";
			page.achievementPage = true;
		});
		other.init();
		page.init();
		other.show(true);
		page.show(true);
		Assert.False(other.shown);
		Assert.True(page.shown);
		Assert.Empty(UnityEngine.Host.errors);
	}

	/// <summary>
	/// Checks three gauges. Meter sets the width of its sliced fill, Bar clips its sprite, and
	/// PucksCollection spreads one value over pucks made from puckPrefab when init runs.
	/// </summary>
	[Fact]
	public void M16_GaugesFollowTheirValues()
	{
		Boot();
		GameObject meterGo = null, barGo = null;
		PucksCollection pucks = null;
		UnityEngine.Host.Build(() =>
		{
			meterGo = World.Make("holdBMeter1", null, typeof(Meter));
			World.Make("fill", meterGo.transform, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(200, 20);
			World.Set(meterGo.GetComponent<Meter>(), "minWidth", 20f);
			barGo = World.Make("bar", null, typeof(Bar));
			World.Make("fill", barGo.transform, typeof(tk2dClippedSprite));
			pucks = World.Make("pucks", null, typeof(PucksCollection)).GetComponent<PucksCollection>();
			// A total of 6 at 2 per puck gives three pucks; the array starts empty so init has to
			// make every one from the prefab.
			pucks.total = 6; pucks.valPerPuck = 2; pucks.pucks = new Puck[0];
			pucks.puckPrefab = UnityEngine.Host.Asset("puck", go => { go.AddComponent<MeshRenderer>(); go.AddComponent<Puck>().total = 2; });
		});
		World.Frames(1);
		// init is called only after one frame, once the built objects have started.
		pucks.init();

		// With a full width of 200 and minWidth 20, a value of 0.5 gives 20 + 0.5 × (200 − 20) =
		// 110.
		meterGo.GetComponent<Meter>().update(0.5f);
		Assert.Equal(110f, meterGo.GetComponentInChildren<tk2dSlicedSprite>().dimensions.x, 3);
		Bar bar = barGo.GetComponent<Bar>();
		bar.maxVal = 4;
		bar.curVal = 3;
		// A value of 3 against a maximum of 4 clips the bar at 0.75 of its width.
		Assert.Equal(0.75f, barGo.GetComponentInChildren<tk2dClippedSprite>().clipTopRight.x, 3);
		// 3 of 6 on pucks of 2: the first full, the second half, the third empty; stacked top-down from the last
		pucks.val = 3;
		Assert.Equal(new[] { 2f, 1f, 0f }, Array.ConvertAll(pucks.pucks, p => p.val));
		// The pucks are spaced 1.15 apart and centred on 0, with the first one lowest.
		Assert.Equal(new[] { -1.15, 0, 1.15 }, Array.ConvertAll(pucks.pucks, p => Math.Round(p.transform.localPosition.y, 2)));
		Assert.Empty(UnityEngine.Host.errors);
	}

	/// <summary>
	/// Checks the screen calibration. beginCamAdjustment shows the adjust page at the saved zoom,
	/// and the stick changes the UI camera and its associated gameplay camera together. The corner
	/// panel cycles colours while adjusting. endAdjustment saves the zoom, marks the screen as set,
	/// restores white and stops further changes.
	/// </summary>
	[Fact]
	public void M13_CalibrationZoomsWithTheStickWithinBoundsAndIsSaved()
	{
		GameStats stats = Boot();
		stats.settingsStats.camAdj = 1.02f;
		// The private began flag is set as though the boot had finished, before any camera is
		// built.
		World.Set(FPI.instance, "began", true);
		tk2dCamera cam = null, gameCam = null;
		CyclingColorsPanel panel = null;
		UnityEngine.Host.Build(() =>
		{
			FPI.shaker = World.Make("UI Cam Shaker", null, typeof(Shaker)).GetComponent<Shaker>();
			GameObject ui = World.Make("UI Cam", FPI.shaker.transform, typeof(Camera), typeof(tk2dCamera), typeof(ControllerInterface), typeof(AdjustmentCamera));
			cam = ui.GetComponent<tk2dCamera>();
			gameCam = World.Make("GameplayCam", null, typeof(tk2dCamera)).GetComponent<tk2dCamera>();
			ui.GetComponent<AdjustmentCamera>().associatedCam = gameCam;
			World.Make("sc_AdjustScreen", null, typeof(Page));
			// The flashing corner sits under a parent named "pageFlashh", the name used as it
			// stands.
			panel = World.Make("corner", World.Make("pageFlashh", null).transform, typeof(tk2dSprite), typeof(CyclingColorsPanel)).GetComponent<CyclingColorsPanel>();
		});
		World.Frames(1);

		FPI.instance.beginCamAdjustment(null);
		Assert.True(UI.getPage("sc_AdjustScreen").shown);
		Assert.Equal(1.02f, cam.ZoomFactor, 4);
		// each push of the stick to the right zooms by 0.005, up to 1.05
		for (int i = 0; i < 10; i++)
		{
			// Each push is one frame at full right followed by one frame at rest, so every step
			// starts a fresh push instead of one held input.
			Input.SetAxis("LX", 1); World.Frames(1);
			Input.SetAxis("LX", 0); World.Frames(1);
		}
		// Without a bound, ten steps of 0.005 from 1.02 would reach 1.07. The range holds the zoom
		// at the 1.05 bound, allowing at most one step past it.
		Assert.InRange(cam.ZoomFactor, 1.05f, 1.055f);
		Assert.Equal(cam.ZoomFactor, gameCam.ZoomFactor);
		Assert.NotEqual(Color.white, panel.GetComponent<tk2dSprite>().color);

		FPI.instance.endAdjustment(null);
		Assert.Equal(cam.ZoomFactor, stats.settingsStats.camAdj);
		Assert.True(stats.progressionStats.setScreen);
		Assert.False(UI.getPage("sc_AdjustScreen").shown);
		Assert.Equal(Color.white, panel.GetComponent<tk2dSprite>().color);
		// the stick does nothing once confirmed
		Input.SetAxis("LX", -1); World.Frames(1);
		Input.SetAxis("LX", 0);
		// After a full push to the left, the zoom still equals the saved value.
		Assert.Equal(stats.settingsStats.camAdj, cam.ZoomFactor);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// pages of the "UI" scene, blank, shown or hidden by the code under test
	static void Pages(params string[] names)
	{
		// Each name becomes a bare Page, so UI.getPage can find it and the test can check only
		// whether it is shown.
		foreach (string name in names) World.Make(name, null, typeof(Page));
	}

	/// <summary>
	/// Checks pausing and the hold-B quit. Pausing stops the music and shows the pause page, and a
	/// short press of B shows the quit prompt and leaves the meter partly filled. Resuming brings
	/// back play and music after a few frames. Holding B long enough fills the meter and starts the
	/// transition out of the game.
	/// </summary>
	[Fact]
	public void M15_PauseThenHoldBFillsTheMeterAndQuitsTheGame()
	{
		Boot();
		// Private statics put the game in play and allow pausing, and GameMaster gets a fresh
		// Caller so the two listeners below are its only ones.
		World.Set(typeof(PuppetMaster), "_gameState", ActiveState.Play);
		World.Set(typeof(GameMaster), "_canPause", true);
		World.Set(typeof(GameMaster), "_caller", new Caller());
		PlayerManager.everyoneCanInteract = true;
		// what the level's GameMaster.initialized hooks up
		GameMaster.caller.Listen("callPause", FPI.instance.onPause);
		GameMaster.caller.Listen("callResume", FPI.instance.onResume);
		UnityEngine.Host.Build(() =>
		{
			Pages("sc_pause", "pressToSettings", "sc_confirmQuit", "sc_settings", "sc_settings_explosiveGame",
				"sc_settings_explosiveTeamGame", "sc_settings_classicGame", "sc_levelSelect", "sc_debrief");
			World.Make("transition", null, typeof(Transition));
			GameObject meter = World.Make("holdBMeter1", null, typeof(Meter));
			World.Make("fill", meter.transform, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(100, 10);
		});
		AudioObject music = AudioController.PlayMusic("gameplay");
		// The fill is looked up once, before the first frame, and the same sprite is read by every
		// later assertion.
		tk2dSlicedSprite fill = UI.getItem("holdBMeter1").GetComponentInChildren<tk2dSlicedSprite>();
		World.Frames(1);

		FPI.instance.pause(null);
		Assert.Equal(ActiveState.Pause, GameMaster.gameState);
		Assert.True(UI.getPage("sc_pause").shown);
		Assert.False(music.audio.isPlaying);
		// a short push of B: the meter climbs to 25 of 80, then the quit prompt goes away
		Input.SetKey(KeyCode.Joystick1Button1, true);
		World.Frames(3);
		Assert.True(UI.getPage("sc_confirmQuit").shown);
		Input.SetKey(KeyCode.Joystick1Button1, false);
		World.Frames(40);
		// With a fill width of 100, 25 of 80 gives 100 × 25 / 80 = 31.25.
		Assert.Equal(25f / 80 * 100, fill.dimensions.x, 3);
		Assert.False(UI.getPage("sc_confirmQuit").shown);

		FPI.instance.resume(null);
		// Resuming takes effect over the following frames; six are run before play state and music
		// are checked.
		World.Frames(6);
		Assert.Equal(ActiveState.Play, GameMaster.gameState);
		Assert.False(UI.getPage("sc_pause").shown);
		Assert.True(music.audio.isPlaying);

		// paused again, B held to the end of the meter: the game is left through the transition
		FPI.instance.pause(null);
		Input.SetKey(KeyCode.Joystick1Button1, true);
		World.Frames(85);
		Input.SetKey(KeyCode.Joystick1Button1, false);
		Assert.Equal(100f, fill.dimensions.x, 3);
		Assert.False(UI.getPage("sc_confirmQuit").shown);
		Transition transition = UnityEngine.Object.FindObjectOfType<Transition>();
		Assert.True(transition.shown);
		Assert.NotNull(transition.todo);
		Assert.Empty(UnityEngine.Host.errors);
	}

	// the four colour slots of the character screen, the first ones taken by human pads 1, 2...
	static void ColourSlots(int humans)
	{
		// The static player lists are rebuilt so no earlier players remain. With humans = 2, slots
		// 1 and 2 get pads 1 and 2, and slots 3 and 4 get −1.
		PlayerManager.playerInfos = new List<PlayerInfo>();
		PlayerManager.teams = new List<Team>();
		for (int c = 1; c <= 4; c++) PlayerManager.addPlayer(new PlayerInfo(c, c <= humans ? c : -1, false));
		PlayerManager.everyoneCanInteract = true;
		MultiPlayerInterface.whichPlayerPressed = 1;
	}

	// a mode panel of the game-mode menu, at height y, with its blank sprites
	static GameMode Mode(Transform menu, string name, float y, int min, string key = "")
	{
		GameObject go = World.Make(name, menu, typeof(GameMode));
		go.transform.localPosition = new Vector3(0, y, 0);
		// The background sprite follows the height: y of 300, 200, 100 and 0 gives (int)(4 − y /
		// 100) = 1, 2, 3 and 4.
		World.Make("background", go.transform, typeof(tk2dSprite)).GetComponent<tk2dSprite>().SetSprite("mode_bg_0" + (int)(4 - y / 100));
		foreach (string part in new[] { "icon1", "icon2", "label" })
			World.Make(part, go.transform, typeof(tk2dSprite), typeof(TranslatorImage)).GetComponent<tk2dSprite>().SetSprite("icon_" + name);
		World.Make("lock1", go.transform, typeof(MeshRenderer));
		World.Make("lock2", go.transform, typeof(MeshRenderer));
		GameMode mode = go.GetComponent<GameMode>();
		// Every mode allows up to four players, and key stays empty unless one is passed.
		mode.minimumPlayers = min; mode.maximumPlayers = 4; mode.key = key;
		return mode;
	}

	/// <summary>
	/// Checks the game-mode menu with two human players. The menu opens on the first mode, and a
	/// mode needing more players is unavailable. A mode whose key is not among the unlock keys
	/// shows its lock. The mode pad and selectNextMode step through the modes, and a team mode
	/// slides the team panel in while a plain mode slides it back out.
	/// </summary>
	[Fact]
	public void M9_ModeMenuOffersTheAvailableModesAndOpensTheTeamPanelForTeamModes()
	{
		GameStats stats = Boot();
		Master.eventMode = false;
		ColourSlots(2);
		tk2dClippedSprite bgTeam = null, vsBlock = null;
		PhysicalButton pad = null;
		UnityEngine.Host.Build(() =>
		{
			pad = World.Make("modePad", null, typeof(Puppet), typeof(PhysicalButton)).GetComponent<PhysicalButton>();
			// The pad's private function name is set so that a touch calls selectNextMode, which
			// the mode change after the touch below depends on.
			World.Set(pad, "function", "selectNextMode");
			Pages("escToQuit", "pressToSettings", "sc_modeSelect", "sc_mainMenu", "pressStartMode");
			Transform menu = World.Make("GameModeSelecter", null, typeof(Page), typeof(Puppet), typeof(GameModeSelecter)).transform;
			menu.GetComponent<Puppet>().activeState = ActiveState.Interface;
			Mode(menu, "Goat Chase", 300, 2);
			Mode(menu, "Collector", 200, 1);
			Mode(menu, "Team Goat", 100, 4);
			Mode(menu, "Team Explosive Goat", 0, 2, "teamExplosive");
			bgTeam = World.Make("backgroundMulti", null, typeof(tk2dClippedSprite)).GetComponent<tk2dClippedSprite>();
			vsBlock = World.Make("vsBlock", World.Make("vs", null).transform, typeof(tk2dClippedSprite)).GetComponent<tk2dClippedSprite>();
		});
		World.Frames(1);

		// from the character screen (the "proceed" button): two players, Team Goat needs 4, the last mode is locked
		FPI.instance.gotoModeSelectFromCharScreen(null);
		Assert.True(UI.getPage("GameModeSelecter").shown);
		Assert.Equal("Goat Chase", FPI.sessionStats.currentMode);
		Transform menu = UI.getPage("GameModeSelecter").transform;
		Assert.False(menu.FindChild("Team Goat").GetComponent<GameMode>().isAvailable);
		Assert.True(menu.FindChild("Team Explosive Goat").FindChild("lock1").renderer.enabled);
		// A clip height of 0 leaves nothing of the vs block visible while a plain mode is
		// selected.
		Assert.Equal(0f, vsBlock.ClipRect.height);

		// a toto dashes onto the mode pad
		pad.touch(null, Vector3.up);
		Assert.Equal("Collector", FPI.sessionStats.currentMode);
		// Adding the key and opening the menu again makes Team Explosive Goat selectable.
		stats.progressionStats.unlockKeys.Add("teamExplosive");
		FPI.instance.gotoModeSelectFromCharScreen(null);
		FPI.instance.selectNextMode();
		FPI.instance.selectNextMode();
		Assert.Equal("Team Explosive Goat", FPI.sessionStats.currentMode);
		// a team mode slides the team panel in
		World.Frames(60);
		// After 60 frames the team background is fully unclipped and the vs block's parent has
		// reached its slid-in position.
		Assert.Equal(1f, bgTeam.ClipRect.width, 3);
		Assert.Equal(new Vector3(132, 302, -1014), vsBlock.transform.parent.localPosition);
		FPI.instance.selectNextMode();
		// One more step wraps from the last mode made back to the first.
		Assert.Equal("Goat Chase", FPI.sessionStats.currentMode);
		World.Frames(60);
		Assert.Equal(0f, bgTeam.ClipRect.width, 3);
		Assert.True(UI.getPage("pressStartMode").shown);
		Assert.Empty(UnityEngine.Host.errors);
	}

	/// <summary>
	/// Checks the code path for a hidden cameo. The code is typed on the keyboard into the code
	/// page, and tryCameosCodePC unlocks the cameo, removes the level select's code hint, shows the
	/// unlock page and adds a highlighted cell to the grid. Selecting that cell makes its cameo
	/// current and closes the list.
	/// </summary>
	[Fact]
	public void M11_ACodeTypedOnTheKeyboardUnlocksItsCameoWhichCanThenBeChosen()
	{
		GameStats stats = Boot();
		FPI.unlockShow.Clear();
		MissionMaster.achievements = new AchievementSlot[0];
		// The grid cell prefab is registered as a resource so the list can make cells from it;
		// each cell has a sprite, a "new" marker and an empty select function.
		UnityEngine.Host.RegisterResource("cameoInList", UnityEngine.Host.Asset("cameoInList", go =>
		{
			go.AddComponent<tk2dSprite>(); go.AddComponent<Pooled>(); go.AddComponent<Puppet>().activeState = ActiveState.Interface;
			go.AddComponent<CameoInList>().selectFunction = "";
			World.Make("cameoImg", go.transform, typeof(tk2dSprite));
			World.Make("new", go.transform, typeof(MeshRenderer));
		}));
		GameObject hint = null;
		UnityEngine.Host.Build(() =>
		{
			hint = World.Make("beastShowCode", null, typeof(tk2dSpriteAnimator), typeof(BeastShowCode));
			Pages("DarkBG2", "DarkBG3", "DarkBG5", "pressToSettings", "sc_mainMenu", "escToQuit");
			Menus.CameoPages(null);
			GameObject code = World.Make("sc_enterCodePC", null, typeof(Page), typeof(CameoCode));
			World.Make("input", code.transform, typeof(tk2dTextMesh));
		});
		// as FPI.begin2 does: the collection, the default cameo, the grid
		new CameoCollection();
		FPI.currentCameo = CameoCollection.inst.findCameo("Goat");
		CameoCollection.inst.unlockCameo("Goat", "start");
		CameoList.inst.feed();
		// Before the unlock, the hidden cameo has no cell in the grid.
		Assert.Null(CameoList.inst.getCameoFromString("Yowan"));
		World.Frames(1);
		// the level select kills the code hint only once the coded cameo is in the list
		GameMaster.caller.Call("KillToiLaCodedBeast");
		// The hint stays active because the coded cameo is not in the list yet.
		Assert.True(hint.activeSelf);

		CameoList.inst.startInputCode();
		// Eleven frames pass after startInputCode before any text arrives; the code is then typed
		// in two pieces on consecutive frames.
		World.Frames(11);
		Input.SetInputString("norla"); World.Frames(1);
		Input.SetInputString("nex!"); World.Frames(1);
		FPI.instance.tryCameosCodePC(null);
		Assert.Contains("Yowan", stats.progressionStats.cameoUnlockKeys);
		Assert.False(hint.activeSelf);
		Assert.True(UI.getPage("sc_unlock_cameo").shown);
		Assert.False(UI.getPage("sc_enterCodePC").shown);
		// the hidden cameo now has a cell of the grid, highlighted
		CameoInList cell = CameoList.inst.getCameoFromString("Yowan");
		// The new cell is the selected button of the list page's ControllerPage.
		Assert.Same(cell, UI.getPage("sc_cameoList").GetComponent<ControllerPage>().selectedButton);

		cell.select(false);
		// select(false) acts over the following frames; after 20 the cameo is current and the list
		// page is closed.
		World.Frames(20);
		Assert.Same(cell.info, FPI.currentCameo);
		Assert.False(UI.getPage("sc_cameoList").shown);
		Assert.Empty(UnityEngine.Host.errors);
	}
}
