using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// D2, D3, D5, D8: the game modes beside the goat chase (Collector, Explosive Goat), the Collector debrief, unlocks.
// The test plays the host (tests/Matches.cs): the "UI" scene, the level scene, the prefabs.
public class ModeTests
{
	/// <summary>
	/// Runs a non-public instance method of FPI by name; a name that is not found fails with a
	/// NullReferenceException at Invoke.
	/// </summary>
	static void Fpi(string method) { typeof(FPI).GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(FPI.instance, null); }

	// as the boot registers the achievements (FPI.begin2 -> setAchievements)
	static void Achievements()
	{
		// Emptied first so that setAchievements registers into fresh collections.
		MissionMaster.achievementVOs = new Dictionary<string, AchievementVO>();
		MissionMaster.achievements = new AchievementSlot[0];
		World.Set(typeof(MissionMaster), "_caller", null);
		Fpi("setAchievements");
	}

	/// <summary>
	/// Only targets with an enabled collider count.
	/// </summary>
	static Target[] Targets() { return UnityEngine.Object.FindObjectsOfType<Target>().Where(t => t.collider.enabled).ToArray(); }

	// D2: in Collector, the level's target spawn points get targets once the mode starts; a human touching one scores
	// with a rising combo multiplier shown above his head, another target appears, the combo runs out; the 60 s timer ends the game
	[Fact]
	public void D2_CollectorTargetsComboAndTimer()
	{
		Matches.Reset("Collector", false);
		FPI.currentCameo = new CameoInfo("Goat", "Goat");
		UI.getItem("pop_go_collector").AddComponent<ReactionFunction>().function = "hideGoAfterTime";
		Players.Prefab("goatPts", typeof(GamePopup));
		Players.Prefab("Target", typeof(BoxCollider), typeof(Target));
		Players.Prefab("MultiplierCombo", typeof(MultiplierShower)).AddComponent<tk2dClippedSprite>();
		Players.Prefab("particles/targetShatters", typeof(NormalParticleExplosion));
		Players.Prefab("Coin", typeof(Rigidbody), typeof(SphereCollider), typeof(AIidentifier), typeof(PointsOrb));
		List<string> heard = new List<string>();
		GameMaster.startLevel("level_01_toto");
		World.Frames(1);
		// Listened for only after the level's first frame.
		GameMaster.caller.Listen("finishGame", () => heard.Add("finishGame"));
		GameObject layer = World.Make("09_Targets_Layer", null);
		// Eight spawn points sit 150 apart along y 200, with x running from 0 to 1050.
		for (int i = 0; i < 8; i++) World.Make("point" + i, layer.transform, typeof(TargetSpawnPoint)).transform.position = new Vector3(150 * i, 200, 0);
		World.Frames(200);
		// 200 frames after the layer appears, three of the eight points hold targets.
		Assert.Equal(3, Targets().Length);

		MainChar mc = PlayerManager.allChars[0];
		Targets()[0].SendMessage("collectibleCollision", new CollisionInfo(mc, "mainChar"));
		// Two touches in a row make the combo; the total, 51 * 3 + 52 * 3 = 309, is the figure
		// shown for the leader.
		Targets()[0].SendMessage("collectibleCollision", new CollisionInfo(mc, "mainChar"));
		World.Frames(1);
		Assert.Equal(3, Targets().Length);
		Assert.Equal(51 * 3 + 52 * 3, mc.points);
		Assert.Equal("x2", World.Get<MultiplierShower>(mc, "myMultiplierShower").GetComponentInChildren<tk2dTextMesh>().text);
		Assert.Equal("309", TargetChallengeMode.instance.transform.FindChild("leader/points").GetComponent<tk2dTextMesh>().text);
		// 150 frames let the combo run out, which removes the multiplier.
		World.Frames(150);
		Assert.Null(World.Get<MultiplierShower>(mc, "myMultiplierShower"));

		// currentTime counts the frames already played; the 60 s timer is 3600 frames, so this
		// stops 2 frames short of the end and nothing is heard yet.
		World.Frames(3600 - 2 - World.Get<int>(TargetChallengeMode.instance, "currentTime"));
		Assert.Empty(heard);
		World.Frames(2);
		Assert.Equal(new[] { "finishGame" }, heard);
		Assert.Empty(Host.errors);
	}

	// the Collector debrief of the "UI" scene: the page with its writings and rocket column, the hi-score popup, player 1's toto,
	// the level carousel
	static void CollectorDebrief(Transform ui)
	{
		foreach (string name in new[] { "sc_debriefCollector", "pressStart2Collector", "pop_hiScore" }) World.Make(name, ui, typeof(Page));
		Transform page = UI.getItem("sc_debriefCollector").transform;
		page.gameObject.AddComponent<ReactionActivateTotos>();
		Transform writings = World.Make("writings", page, typeof(UI)).transform;
		World.Make("token", writings, typeof(tk2dSprite));
		World.Make("points", writings, typeof(tk2dTextMesh));
		GameObject rocket = World.Make("rocket", page, typeof(Puppet), typeof(DebriefColumnCollector));
		World.Make("shaker", rocket.transform, typeof(ShakerPuppet), typeof(ParticleSystem));
		GameObject toto = World.Make("toto1", page, typeof(UIToto));
		Matches.Toto(toto, typeof(MainChar));
		toto.GetComponent<Puppet>().activeState = ActiveState.Interface;
		toto.GetComponent<MultiPlayerInterface>().myPlayer = 1;
		toto.GetComponent<MainChar>().anims = new tk2dSpriteAnimation[8];
		GameObject item = Host.Asset("carousselItem", go =>
		{
			go.AddComponent<Puppet>().activeState = ActiveState.Interface;
			GameObject meter = World.Make("holdBMeter1", World.Make("carousselMeter", go.transform).transform, typeof(tk2dSprite), typeof(Meter));
			World.Make("fill", meter.transform, typeof(tk2dSlicedSprite));
			World.Make("levelImg", go.transform, typeof(tk2dSprite));
			World.Make("levelName", go.transform, typeof(tk2dSprite), typeof(TranslatorImage));
			World.Make("myHiScore", World.Make("levelHiScore", go.transform).transform, typeof(tk2dTextMesh));
			go.AddComponent<CarousselItem>();
		});
		GameObject caroussel = World.Make("caroussel", ui, typeof(Puppet));
		caroussel.GetComponent<Puppet>().activeState = ActiveState.Interface;
		World.Set(caroussel.AddComponent<Caroussel2>(), "originalSymbol", item);
	}

	// D5: at the end of a Collector match, the player's toto lands on the rocket column that climbs the medal steps of the level
	// as the points count up; the score beats the level's best: hi-score popup, best score saved with the profile and sent
	// to the level's Steam leaderboard
	[Fact]
	public void D5_CollectorDebriefClimbsAndSavesAndUploadsANewHighScore()
	{
		// Each process gets its own prefs file, so runs side by side do not share the saved
		// profile.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tmodes-prefs-" + Environment.ProcessId + ".json"));
		// Four empty toto slots, cleared of anything an earlier test left.
		World.Set(typeof(UIToto), "totos", new UIToto[4]);
		Matches.Reset("Collector", CollectorDebrief, false);
		// the profile store, as Master.start makes it
		Master.stats.gameObject.AddComponent<PrefabIdentifier>().Components = new List<string> { "GameStats", "SettingsStats", "ProgressionStats" };
		Master.stats.gameObject.AddComponent<StatsCentral>();
		// Saving is turned on, so the score ends up in the "game" preference checked below.
		StatsCentral.canSave = true;
		// the menus before the match: the interface toto has started once, the level select has shown Toto Temple
		Achievements();
		UI.getItem("sc_debriefCollector").SetActive(true);
		PuppetMaster.gameState = ActiveState.Interface;
		World.Frames(5);
		Fpi("updateShownLevels");
		Caroussel2.instance.SelectNew(1, true);
		UI.getItem("sc_debriefCollector").SetActive(false);
		PuppetMaster.gameState = ActiveState.Play;
		FPI.currentCameo = new CameoInfo("Goat", "Goat");
		// This is below the 5000 scored, so the match sets a new best.
		FPI.currentInfo.myStat().bestScore = 3000;
		World.Set(FPI.instance, "leaderboardResult", new Steamworks.CallResult<Steamworks.LeaderboardFindResult_t>());   // as FPI.begin makes it
		Matches.Play();
		PlayerManager.allChars[0].points = 5000;
		GameMaster.helper.finishGame();
		// 1000 frames let the count-up, the climb and the popups finish.
		World.Frames(1000);
		Assert.True(UI.getPage("sc_debriefCollector").shown);
		// The points are counted up to the score and written with a thousands separator.
		Assert.Equal("5,000", UI.getItem("sc_debriefCollector").transform.FindChild("writings/points").GetComponent<tk2dTextMesh>().text);
		Assert.True(UI.getPage("pop_hiScore").shown);
		Assert.True(UI.getPage("pressStart2Collector").shown);
		Assert.Equal(5000, Steamworks.SteamUserStats.GetBestScore("Target Challenge - Toto Temple"));
		Assert.Contains("5000", PlayerPrefs.GetString("game"));
		// The carousel item of the level played shows the new best as well.
		CarousselItem shown = Array.Find(Caroussel2.instance.GetComponentsInChildren<CarousselItem>(), i => i.myInfo == FPI.currentInfo);
		Assert.Equal("5,000", shown.transform.FindChild("levelHiScore/myHiScore").GetComponent<tk2dTextMesh>().text);
		Assert.Empty(Host.errors);
	}

	// the unlock pages of the "UI" scene: the gauge's meter art, the cameo list, the cameo unlock popup
	static void UnlockPages(Transform ui)
	{
		// The gauge's fill is measured against this width of 200.
		UI.getItem("NextCameoUnlockGauge").GetComponentInChildren<tk2dSlicedSprite>().dimensions = new Vector2(200, 20);
		World.Make("DarkBG3", ui, typeof(Page));
		Menus.CameoPages(ui);
	}

	// D8: at a debrief the cameo gauge fills with the match's points; full, it unlocks a random locked cameo and shows it; an
	// achievement's reward (a cameo) waits in the unlock queue until showUnlocksMaybe shows it; closing the last goes back to the menus
	[Fact]
	public void D8_GaugeAndAchievementUnlockCameosShownInTurn()
	{
		Matches.Reset("Goat Chase", UnlockPages);
		FPI.unlockShow.Clear();
		Master.early = false;
		ProgressionStats stats = Master.stats.progressionStats;
		// 49000 + 1500 = 50500 reaches the unlock at 50000 and leaves 500, which is 1% of the
		// gauge: 2 of the 200 wide.
		stats.progressToUnlockCameo = 49000;
		Achievements();

		// as FPI.showDebrief shows the gauge and updateDebrief counts the points into it
		NextCameoUnlockGauge.inst.GetComponent<Page>().show(false);
		World.Frames(2);
		NextCameoUnlockGauge.inst.update(1500);
		Assert.Single(stats.cameoUnlockKeys);
		Assert.True(NextCameoUnlockGauge.inst.fromMe);
		Assert.True(UI.getPage("sc_unlock_cameo").shown);
		Assert.Equal(500, stats.progressToUnlockCameo);
		Assert.Equal(2f, NextCameoUnlockGauge.inst.GetComponentInChildren<tk2dSlicedSprite>().dimensions.x, 3);

		// The platinum achievement's reward, SpaceGoat, is queued in unlockShow behind the cameo
		// already on screen.
		MissionMaster.incrementMission("platinum", 1);
		Assert.Contains("SpaceGoat", stats.cameoUnlockKeys);
		Assert.Equal(new[] { "cameo_SpaceGoat" }, FPI.unlockShow);
		// The first close shows the queued unlock and empties the queue; the second, with nothing
		// left, hides the page and returns to the menus.
		FPI.instance.closeUnlockSomething(UI.getPage("sc_unlock_cameo"));
		World.Frames(30);
		Assert.True(UI.getPage("sc_unlock_cameo").shown);
		Assert.Empty(FPI.unlockShow);
		FPI.instance.closeUnlockSomething(UI.getPage("sc_unlock_cameo"));
		World.Frames(30);
		Assert.False(UI.getPage("sc_unlock_cameo").shown);
		Assert.Equal(ActiveState.Interface, GameMaster.gameState);
		Assert.Empty(Host.errors);
	}

	// D8: with the Random cameo chosen, the level's start bubble gets a random unlocked cameo (the level's token, the only one
	// unlocked): the orb's goat falls in as that token, and the player who takes it carries the same token, not a goat
	[Fact]
	public void D8_TheStartBubbleGivesTheCarriedCameo()
	{
		Matches.Reset("Goat Chase", false);
		// With only the token unlocked, Random has one possible pick, so the result is fixed.
		FPI.currentCameo = CameoCollection.inst.findCameo("Random");
		CameoCollection.inst.findCameo("token").unlocked = true;
		tk2dSpriteAnimation token = Host.Asset("token_level_01_toto", g => g.AddComponent<tk2dSpriteAnimation>()).GetComponent<tk2dSpriteAnimation>();
		token.clips = new[] { new tk2dSpriteAnimationClip { name = "idle", frames = new[] { new tk2dSpriteAnimationFrame() } } };
		World.Set(typeof(CameoList), "inst", Host.Asset("cameoList", g => g.AddComponent<CameoList>()).GetComponent<CameoList>());
		// This is the only animation, so the token's look is found here.
		CameoList.inst.anims = new[] { token };
		// Cleared so that the instance checked below is the one the orb makes.
		FollowingGoat.instance = null;
		Players.Prefab("GoatFollower", typeof(tk2dSpriteAnimator), typeof(FollowingGoat));
		Players.Prefab("simplePts", typeof(GamePopup));
		Players.Prefab("SlashDash", typeof(tk2dSpriteAnimator), typeof(SphereCollider), typeof(SlashDash));
		foreach (string p in new[] { "particles/totoParticles", "particles/dust/dustParticle_1", "particles/dust/dustParticle_2", "particles/dust/dustParticle_3",
			"particles/dust/dustParticle_4", "particles/dust/dustParticle_5" }) Players.Prefab(p, typeof(NormalParticleExplosion));
		Matches.Play();
		GameObject orb = null;
		// Built as scene content, the way the level scene's bubble would be.
		Host.Build(() =>
		{
			orb = World.Make("StartBubble", null, typeof(Puppet), typeof(BoxCollider));
			World.Make("goatInside", orb.transform, typeof(Puppet), typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			orb.AddComponent<Orb>();
		});
		World.Frames(100);
		// 100 frames let the goat fall in as the token.
		Assert.Same(token, orb.GetComponentInChildren<tk2dSpriteAnimator>().Library);

		MainChar mc = PlayerManager.getPlayerInfoFromPlayer(1).mChar;
		orb.SendMessage("weakCollision", new CollisionInfo(mc, "mainChar"));
		World.Frames(1);
		Assert.Same(mc, FollowingGoat.instance.myMaster);
		Assert.Same(token, FollowingGoat.instance.GetComponent<tk2dSpriteAnimator>().Library);
		Assert.False(FollowingGoat.instance.isGoat);
		Assert.Empty(Host.errors);
	}

	// the art of a popup: a one-frame timeline with its "show" label
	class Popup : Timeline
	{
		protected override void getFile()
		{
			// A single frame that moves nothing.
			frames = new[] { new FrameInTransform[0] };
			instructions = new Instruction[1];
			labels = new Dictionary<string, int> { { "show", 0 } };
		}
	}

	// the bomb round debrief of the "UI" scene: a band per ranking slot with its avatar parts and 10 medal stars; the winner's pages
	static void BombDebrief(Transform ui)
	{
		foreach (string name in new[] { "sc_noPageForBomb", "sc_debriefCollector", "pressStart2", "whiteFlash", "pop_Winner", "coloredBG1", "coloredBG2",
			"coloredBG3", "coloredBG4" }) World.Make(name, ui, typeof(Page));
		World.Make("finish", ui, typeof(tk2dSprite), typeof(TranslatorImage));
		UI.getItem("pop_Winner").AddComponent<Popup>();
		// the bomb ranker's avatar slots hold their art in named children only (GameRankerTeamAvatar.copyFrom maps sprites by name)
		foreach (GameRankerTeamAvatar slot in ui.FindChild("GameRankerTeamBomb").GetComponentsInChildren<GameRankerTeamAvatar>())
			UnityEngine.Object.DestroyImmediate(slot.GetComponent<tk2dSprite>());
		GameObject debriefer = World.Make("BombModeDebriefer", ui, typeof(Puppet));
		debriefer.GetComponent<Puppet>().activeState = ActiveState.Interface;
		for (int i = 1; i <= 4; i++)
		{
			// Four ranking slots, each holding the avatar parts named below.
			GameObject line = World.Make("ingameRanking" + i, debriefer.transform, typeof(tk2dSprite), typeof(Puppet), typeof(Flasher), typeof(GameRankerTeamAvatar));
			foreach (string part in new[] { "player", "player1", "player2", "dead", "dead1", "dead2" }) World.Make(part, line.transform, typeof(tk2dSprite));
			GameObject band = World.Make("band", line.transform, typeof(tk2dClippedSprite));
			for (int s = 1; s <= 10; s++) World.Make("star" + s, band.transform, typeof(tk2dSprite));
			line.AddComponent<BombDebriefLine>();
		}
		// Added last, once all four lines and their parts exist.
		debriefer.AddComponent<BombModeDebriefer>();
	}

	// D3: in Explosive Goat (first to 2 rounds, the human's team leading 1-0), the blast of the human's bomb kills the CPU: a ghost,
	// shown dead on the ranking; the last team alive wins the round: the match ends, the round debrief gives the survivor the
	// level's token, his second: WinnerBomb celebrates him
	[Fact]
	public void D3_ABlastKillsTheOtherTeamAndTheSurvivorWinsTheRoundAndTheMatch()
	{
		Matches.Reset("Explosive Goat", BombDebrief, false, true);
		// Starts false; winning the match sets it.
		FPI.last = false;
		World.Set(FPI.instance, "showingBackgroundColor", false);
		FPI.currentCameo = new CameoInfo("Goat", "Goat");
		FPI.sessionStats.headHunter = false;   // the explosive settings: last team standing wins a round, first to 2 rounds
		FPI.sessionStats.numMatchesToWinBomb = 2;
		Host.RegisterResource("PowerBoxBomb", Host.Asset("PowerBoxBomb", Matches.PowerBox));
		Players.Prefab("particles/particle_system/AfterBurn", typeof(ParticleSystem));
		foreach (string f in new[] { "particles/fireworkExpl", "particles/fireworkExpl2", "particles/fireworkExpl3" }) Players.Prefab(f, typeof(FireworkExplosion));
		Players.Prefab("ticercle", typeof(Ticercle));
		List<string> heard = Matches.Play("finishGame");
		MainChar human = PlayerManager.getPlayerInfoFromPlayer(1).mChar, cpu = PlayerManager.getPlayerInfoFromPlayer(2).mChar;
		// A token from an earlier round, kept ahead of the one this round gives.
		human.myTeam.tokens.Add("level_02_tigertrap");
		MegaBoom blast = World.Make("MegaBoom", null, typeof(Puppet), typeof(SphereCollider), typeof(MegaBoom)).GetComponent<MegaBoom>();
		blast.myMaster = human;
		cpu.SendMessage("weakCollision", new CollisionInfo(blast, "megaBoom"));
		// Three frames let the blast kill: the CPU's team, the only other one, is gone and the
		// game ends.
		World.Frames(3);
		Assert.True(cpu.isDead && cpu.isGhost);
		Assert.True(cpu.myTeam.myAvatar.transform.FindChild("dead").renderer.enabled);
		Assert.Equal(new[] { "finishGame" }, heard);
		World.Frames(200);
		// The earlier token comes first, then this level's system name.
		Assert.Equal(new[] { "level_02_tigertrap", FPI.currentInfo.systemName }, human.myTeam.tokens);
		Assert.Empty(cpu.myTeam.tokens);
		Assert.True(FPI.last);
		// The winner's background is picked by his color number.
		Assert.True(UI.getPage("coloredBG" + human.myInfo.color).shown);
		Assert.True(UI.getPage("pop_Winner").shown);
		Assert.Empty(Host.errors);
	}
}
