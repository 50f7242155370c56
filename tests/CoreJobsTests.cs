using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

// C2 scheduler, C4 profile save/load, C5 session and level catalogue, C6 pooling, C7 timelines, C8 tweens.
public class CoreJobsTests
{
	// an empty world with the scheduler back in the Play state
	static void Clean()
	{
		UnityEngine.Host.Clear();
		UnityEngine.Host.errors.Clear();
		// These fields are written by name, so nothing an earlier test left in these statics
		// carries over: there are no static puppets, the state is back at Play, and newState and
		// toClean are Unset.
		World.Set(typeof(PuppetMaster), "staticPuppets", new Dictionary<ActiveState, Puppet>());
		World.Set(typeof(PuppetMaster), "_gameState", ActiveState.Play);
		World.Set(typeof(PuppetMaster), "newState", ActiveState.Unset);
		World.Set(typeof(PuppetMaster), "toClean", ActiveState.Unset);
	}

	[Fact]
	public void C2_SchedulerRunsDelaysAndUpdatesByTickTagOrderAndState()
	{
		Clean();
		List<string> log = new List<string>();
		// The last argument orders callbacks that fall due on the same frame. "early" (-1) is
		// queued after "late" (1) but runs first, as the second assert expects.
		PuppetMaster.WaitToDo(() => log.Add("late"), 2, ActiveState.Generic, 1);
		PuppetMaster.WaitToDo(() => log.Add("early"), 2, ActiveState.Generic, -1);
		// Reusing the tag "t" replaces the earlier callback, so "replaced" never reaches the log.
		// "c" is cancelled by its tag before any frame runs.
		PuppetMaster.WaitToDo(() => log.Add("replaced"), 0, "t");
		PuppetMaster.WaitToDo(() => log.Add("t"), 0, "t");
		PuppetMaster.WaitToDo(() => log.Add("cancelled"), 0, "c");
		PuppetMaster.StopWaitToDo("c");
		int ticks = 0;
		// An update tagged "count" runs every frame until the same tag replaces or clears it.
		PuppetMaster.SetUpdate(() => ticks++, "count");
		// Two frames run only the delay-0 callback. The delay-2 pair first runs on the third
		// frame.
		World.Frames(2);
		Assert.Equal(new[] { "t" }, log);
		World.Frames(1);
		Assert.Equal(new[] { "t", "early", "late" }, log);
		PuppetMaster.SetUpdate(() => ticks += 10, "count");
		World.Frames(1);
		PuppetMaster.SetUpdate(null, "count");
		World.Frames(1);
		// 13 is three frames of ticks++ plus 10 from the one frame after "count" was replaced. The
		// frame after SetUpdate(null, "count") adds nothing, so null removes the update.
		Assert.Equal(13, ticks);

		// a Play puppet of the scene freezes, with its children, while the game is elsewhere
		GameObject actor = World.Make("actor", null, typeof(Puppet));
		Camera part = World.Make("part", actor.transform, typeof(Camera)).GetComponent<Camera>();
		actor.GetComponent<Puppet>().WaitToDo(() => log.Add("play"), 1);
		// "wiped" is held for the Play state. The five Interface frames below must not count
		// toward its 3-frame delay, or it would already be in the log when CleanMode runs.
		PuppetMaster.WaitToDo(() => log.Add("wiped"), 3, ActiveState.Play);
		// Leaving Play disables the puppet's child camera at once, before any frame runs.
		PuppetMaster.gameState = ActiveState.Interface;
		Assert.False(part.enabled);
		World.Frames(5);
		// The return to Play is made from a delay-0 callback, so it happens while a frame runs.
		PuppetMaster.WaitToDo(() => PuppetMaster.gameState = ActiveState.Play, 0);
		World.Frames(1);
		Assert.Equal(ActiveState.Play, PuppetMaster.gameState);
		Assert.True(part.enabled);
		// "play" has a 1-frame delay yet is still missing one frame after the return to Play. The
		// Interface frames did not count, and it fires within the next two frames.
		Assert.DoesNotContain("play", log);
		World.Frames(2);
		Assert.Contains("play", log);
		// the level's end wipes what was left for the Play state
		typeof(PuppetMaster).GetMethod("CleanMode", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { ActiveState.Play });
		World.Frames(5);
		Assert.DoesNotContain("wiped", log);
		Assert.Empty(UnityEngine.Host.errors);
	}

	[Fact]
	public void C8_PuppetTweenEasesToItsEndAndStandsStillWhilePaused()
	{
		Clean();
		GameObject go = World.Make("mover", null, typeof(Puppet));
		bool done = false;
		// After 30 frames the assert expects x = 7.5, which is 10 × (1 − (1 − 0.5)²) for
		// EaseOutQuad at half time. So 30 frames are half of this 1 s tween, and a frame counts as
		// 1/60 s.
		go.GetComponent<Puppet>().Tween(go.transform, 1f, new TweenParms().Prop("localPosition", new Vector3(10, 0, 0))
			.Ease(EaseType.EaseOutQuad).OnComplete(() => done = true), "move");
		// a Generic static puppet's tween runs in every state
		ShakerPuppet shaker = World.Make("shaker", null, typeof(ShakerPuppet)).GetComponent<ShakerPuppet>();
		// This linear tween is also at half after the same 30 frames: intensityX is 0.3 of 0.6.
		PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(shaker, 1f, new TweenParms().Prop("intensityX", 0.6f)
			.Prop("vibrationsPerSecond", 8).Ease(EaseType.Linear), "shakeUpdateStats");
		World.Frames(30);
		Assert.Equal(7.5f, go.transform.localPosition.x, 2);
		Assert.Equal(0.3f, shaker.intensityX, 3);
		// In Interface the Play puppet's tween stays at 7.5. The Generic one goes on over these 60
		// frames and reaches its end values, 0.6 and 8.
		PuppetMaster.gameState = ActiveState.Interface;
		World.Frames(60);
		Assert.Equal(7.5f, go.transform.localPosition.x, 2);
		Assert.Equal(0.6f, shaker.intensityX);
		Assert.Equal(8, shaker.vibrationsPerSecond);
		// a tween started while its puppet is paused waits for it, then plays
		GameObject late = World.Make("late", null, typeof(Puppet));
		// This tween is started while its puppet is paused, because the state is Interface, so 60
		// frames later it has not moved.
		late.GetComponent<Puppet>().Tween(late.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 4, 0)), "move");
		World.Frames(60);
		Assert.Equal(Vector3.zero, late.transform.localPosition);
		PuppetMaster.gameState = ActiveState.Play;
		// 29 frames after resuming, the mover is at 0.5 s + 29/60 s ≈ 0.98 s, just short of 1 s,
		// so OnComplete has not fired yet. Two more frames finish it, and the 0.5 s "late" tween,
		// now 31 frames in, has ended at y = 4.
		World.Frames(29);
		Assert.False(done);
		World.Frames(2);
		Assert.Equal(10f, go.transform.localPosition.x, 3);
		Assert.True(done);
		Assert.Equal(4f, late.transform.localPosition.y, 3);
	}

	// the host's part of a start: the "_stats" prefab, and Master not started yet
	static void FreshStart()
	{
		Clean();
		PlayerPrefs.Reload();
		// The prefab's PrefabIdentifier names three components. So
		// JSONLevelSerializer.SaveObjectTree writes only GameStats, SettingsStats and
		// ProgressionStats for each object of the tree, never StatsCentral.
		UnityEngine.Host.RegisterResource("_stats", UnityEngine.Host.Asset("_stats", go =>
		{
			go.AddComponent<StatsCentral>(); go.AddComponent<GameStats>();
			go.AddComponent<SettingsStats>(); go.AddComponent<ProgressionStats>();
			go.AddComponent<PrefabIdentifier>().Components = new List<string> { "GameStats", "SettingsStats", "ProgressionStats" };
		}));
		// Master's statics are cleared by field name because an earlier step or test may have
		// started it.
		World.Set(typeof(Master), "started", false);
		World.Set(typeof(Master), "_caller", null);
		World.Set(typeof(Master), "_stats", null);
		Master.fromStub = true;
		UI.exists = false;
		StatsCentral.ready = false;
	}

	[Fact]
	public void C4_ASecondStartLoadsTheSavedProfileAndAFailedLoadResets()
	{
		// The prefs file sits in the temp folder with the process id in its name, so two test
		// processes at once get different files. It is set before FreshStart reloads PlayerPrefs.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tcore-prefs-" + Environment.ProcessId + ".json"));
		FreshStart();
		PlayerPrefs.DeleteAll();
		// Three frames after finishedLoading the profile is expected to be loaded. With the prefs
		// just deleted, camAdj shows its default of 1.
		Master.caller.Call("finishedLoading");
		World.Frames(3);
		GameStats stats = Master.stats;
		Assert.Equal(1f, stats.settingsStats.camAdj);
		stats.settingsStats.camAdj = 0.95f;
		stats.settingsStats.language = Language.french;
		stats.progressionStats.levels[1].bestScore = 12345;
		stats.progressionStats.unlockKeys.Add("gigageysers");
		MissionMaster.currentGoal = 77;
		// MissionMaster.currentGoal is saved along with the stats. After the reload below, the 40
		// set before loading must give way to the saved 77.
		StatsCentral.save();

		FreshStart();
		MissionMaster.currentGoal = 40;
		Master.caller.Call("finishedLoading");
		World.Frames(3);
		stats = Master.stats;
		Assert.NotNull(stats);
		Assert.Equal(0.95f, stats.settingsStats.camAdj);
		Assert.Equal(Language.french, stats.settingsStats.language);
		Assert.Equal(12345, stats.progressionStats.levels[1].bestScore);
		Assert.Equal("level_01_toto", stats.progressionStats.levels[1].systemName);
		Assert.Contains("gigageysers", stats.progressionStats.unlockKeys);
		Assert.Equal(77, MissionMaster.currentGoal);

		// a profile that does not load: after 181 frames the defaults come back
		PlayerPrefs.SetString("game", "{not json");
		// Saving puts the unparsable "game" profile in the file, so the next start's load of it
		// fails.
		PlayerPrefs.Save();
		FreshStart();
		Master.caller.Call("finishedLoading");
		World.Frames(3);
		SettingsStats before = Master.stats.settingsStats;
		// camAdj is changed on the old object so that keeping it would show twice: as the same
		// instance, and as 0.5 rather than 1.
		before.camAdj = 0.5f;
		// 3 + 185 = 188 frames pass from finishedLoading, past the 181 after which the defaults
		// are expected back.
		World.Frames(185);
		Assert.NotSame(before, Master.stats.settingsStats);
		Assert.Equal(1f, Master.stats.settingsStats.camAdj);
		Assert.Equal(0, Master.stats.progressionStats.levels[1].bestScore);
		Assert.Empty(UnityEngine.Host.errors);
	}

	[Fact]
	public void C5_NewSessionResetsTheSessionAndLevelsFindTheirStats()
	{
		// This test uses the same prefs path as C4, and DeleteAll below starts it from an empty
		// profile.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tcore-prefs-" + Environment.ProcessId + ".json"));
		FreshStart();
		PlayerPrefs.DeleteAll();
		FPI.instance.init();
		SessionStats session = FPI.sessionStats;
		Assert.Same(FPI.normalSessionStats, session);
		Assert.Equal(3000, session.numPointsToGet);
		int resets = 0;
		// This counts the "reset" calls on Master.caller, to check that newSession raises it
		// exactly once.
		Master.caller.Listen("reset", () => resets++);
		PlayerManager.teams = new List<Team>();
		Team team = new Team();
		team.playerStats.coinGet = 12;
		team.tokens.Add("win");
		// Every flag and counter newSession should clear is set first, so each assert below sees a
		// change.
		session.began = session.showdown = session.attractMode = true;
		session.stealingCross = session.gameObjectNumToDelete = 2;
		PlayerStats.totalTime = 500;
		PlayerStats.numGames = 3;

		session.newSession(false);
		Assert.False(session.began || session.showdown || session.attractMode);
		// One sum covers the four counters, which were set to 2, 2, 500 and 3 above.
		Assert.Equal(0, session.stealingCross + session.gameObjectNumToDelete + PlayerStats.totalTime + PlayerStats.numGames);
		Assert.Equal(0f, team.playerStats.coinGet);
		Assert.Empty(team.tokens);
		Assert.Equal(1, resets);
		// Right after a reset, began is false. A second newSession(false) is then expected to keep
		// showdown and not raise reset again.
		session.showdown = true;
		session.newSession(false);
		Assert.True(session.showdown);
		Assert.Equal(1, resets);

		// the level catalogue finds each level's stats in the loaded profile
		World.Frames(3);
		// Each catalogue entry's myStat() must return the profile's level with the same
		// systemName, and by reference: bestScore set through it shows in Master.stats.
		foreach (LevelInfo info in FPI.levels)
			Assert.Equal(info.systemName, info.myStat().systemName);
		FPI.levels[6].myStat().bestScore = 20000;
		Assert.Equal(20000, Master.stats.progressionStats.levels[6].bestScore);
		Assert.Equal("level_06_volcano", LevelInfo.shownNameToSystemName["Giga Geysers"]);
	}

	// what a pooled prefab's script hears
	class PoolProbe : MonoBehaviour
	{
		/// <summary>
		/// Records, in order, which of these private methods the pooling code calls on a copy.
		/// </summary>
		public List<string> heard = new List<string>();
		void init() { heard.Add("init"); }
		void similiInit() { heard.Add("similiInit"); }
		void PoolMe() { heard.Add("PoolMe"); }
	}

	[Fact]
	public void C6_PooledCopiesAreReusedAndGameplayOnesComeBackAtEndGameplay()
	{
		FreshStart();
		// Pooled's private cache is replaced so that no copy from an earlier test is reused.
		World.Set(typeof(Pooled), "cache", new Dictionary<string, Stack<GameObject>>());
		Master.caller.Call("finishedLoading");
		PuppetMaster.gameState = ActiveState.Play;
		GameMaster.inGameplayNow = false;
		UnityEngine.Host.RegisterResource("Coin", UnityEngine.Host.Asset("Coin", go =>
		{
			go.AddComponent<MeshRenderer>(); go.AddComponent<Puppet>(); go.AddComponent<PoolProbe>(); go.AddComponent<Pooled>();
		}));
		// A second preload of "Coin", even with a larger count, adds nothing: the pool still holds
		// 2.
		Pooled.preload("Coin", 2);
		Pooled.preload("Coin", 5);
		Transform pool = GameObject.Find("Pool").transform;
		Assert.Equal(2, pool.childCount);
		GameObject first = pool.GetChild(0).gameObject;
		// A preloaded copy hears init, then PoolMe, and waits with its renderer off.
		Assert.Equal(new[] { "init", "PoolMe" }, first.GetComponent<PoolProbe>().heard);
		Assert.False(first.renderer.enabled);

		GameMaster.inGameplayNow = true;
		// Three copies are asked for with two in the pool. a and b come from it, while c is made
		// new: it heard only init and sits under GameIstantiated.
		GameObject a = Pooled.instantiate("Coin", new Vector3(1, 2, 0));
		GameObject b = Pooled.instantiate("Coin");
		GameObject c = Pooled.instantiate("Coin", new Vector3(3, 0, 0));
		Assert.Equal(0, pool.childCount);
		Assert.Equal(new Vector3(1, 2, 0), a.transform.position);
		// A reused copy gets similiInit on top of its history and is placed at the given position.
		Assert.Equal(new[] { "init", "PoolMe", "similiInit" }, a.GetComponent<PoolProbe>().heard);
		Assert.True(a.renderer.enabled && a.GetComponent<Pooled>().enabled);
		Assert.Equal("GameIstantiated", c.transform.parent.name);
		Assert.Equal(new[] { "init" }, c.GetComponent<PoolProbe>().heard);
		// A plain Instantiate goes around Pooled. The end of gameplay is expected to destroy this
		// copy, which then compares equal to null.
		GameObject loose = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Coin"));
		bool fired = false;
		// c's 3-frame wait is still pending when gameplay ends. Pooling c must drop the wait, so
		// fired stays false.
		c.GetComponent<Puppet>().WaitToDo(() => fired = true, 3);
		World.Frames(1);

		// the level ends: gameplay copies go back to the pool, the others are destroyed
		GameMaster.inGameplayNow = false;
		Master.caller.Call("endGameplay");
		World.Frames(5);
		// All three gameplay copies are back, so the pool holds 3. c, which was made new, has now
		// heard PoolMe too.
		Assert.Equal(3, pool.childCount);
		Assert.False(fired);
		Assert.True(loose == null);
		Assert.Equal(new[] { "init", "PoolMe" }, c.GetComponent<PoolProbe>().heard);
		GameObject again = Pooled.instantiate("Coin");
		Assert.Contains(again, new[] { a, b, c });
		// A copy taken from the pool again can schedule anew: its delay-0 wait fires after one
		// frame.
		again.GetComponent<Puppet>().WaitToDo(() => fired = true, 0);
		World.Frames(1);
		Assert.True(fired);
		Assert.Empty(UnityEngine.Host.errors);
	}

	[Fact]
	public void C7_GeneratedTimelinePlaysItsLabelsOntoItsChildrenAndCallsItsEvents()
	{
		Clean();
		timeline_CharSelectStatueChange tim = null;
		GameObject rays = null;
		// The children are made before the timeline component, so they already exist when it is
		// added.
		UnityEngine.Host.Build(() =>
		{
			GameObject statue = World.Make("statue", null);
			World.Make("inside", statue.transform, typeof(tk2dSprite));
			World.Make("join_txt", statue.transform, typeof(tk2dTextMesh));
			World.Make("beam", statue.transform, typeof(tk2dSprite));
			rays = World.Make("rays", statue.transform);
			World.Make("glow", rays.transform, typeof(tk2dSprite));
			tim = statue.AddComponent<timeline_CharSelectStatueChange>();
		});
		Transform root = tim.transform;
		List<string> heard = new List<string>();
		foreach (string e in new[] { "activateRaynSpotlight", "setSpriteActive", "deactivateRays", "setSpriteIdle", "deactivateSpotlight" })
		{
			string name = e;
			// Each event logs its name with the timeline's frame at that moment, for example
			// "deactivateRays@36".
			tim.caller.Listen(name, () => heard.Add(name + "@" + tim.currentFrame));
		}
		// Stop(0) shows frame 0, with inside at (0, 4, 0), and three frames later the frame is
		// still 0.
		tim.Stop(0);
		Assert.Equal(new Vector3(0, 4, 0), root.FindChild("inside").localPosition);
		World.Frames(3);
		Assert.Equal(0, tim.currentFrame);

		tim.Play("add");
		// 70 frames cover the whole "add" section. Its three events fire at frames 9, 11 and 36,
		// then the timeline disables itself and holds the last pose that the asserts below check.
		World.Frames(70);
		Assert.Equal(new[] { "activateRaynSpotlight@9", "setSpriteActive@11", "deactivateRays@36" }, heard);
		Assert.False(tim.enabled);
		Assert.Equal(new Vector3(-1.5f, 26.85f, 0), root.FindChild("inside").localPosition);
		tk2dTextMesh text = root.FindChild("join_txt").GetComponent<tk2dTextMesh>();
		Assert.Equal(0.5f, text.scale.x);
		Assert.Equal(0f, text.color.a);
		Assert.Equal(1f, root.FindChild("beam").GetComponent<tk2dSprite>().color.a);
		Assert.Equal(1.7439f, rays.transform.localScale.x);
		// 354.9988° is the same turn as about −5.0012°; it is compared to two decimals.
		Assert.Equal(354.9988f, rays.transform.localRotation.eulerAngles.z, 2);
		Assert.Equal(0f, rays.GetComponentInChildren<tk2dSprite>().color.a);

		// The timeline plays on from the "remove" label's frame. Its two events land at 68 and 69,
		// after the three heard before, and inside returns to (0, 4, 0).
		tim.Play(tim.frameOfLabel("remove"));
		World.Frames(60);
		Assert.Equal(new[] { "setSpriteIdle@68", "deactivateSpotlight@69" }, heard.GetRange(3, 2));
		Assert.Equal(new Vector3(0, 4, 0), root.FindChild("inside").localPosition);
		Assert.Equal(new Vector3(-2f, 90.4f, 0), root.FindChild("beam").localPosition);

		// a timeline whose last event is "destroy" puts its pooled object back in the pool
		World.Set(typeof(Pooled), "cache", new Dictionary<string, Stack<GameObject>>());
		UnityEngine.Host.RegisterResource("simplePts", UnityEngine.Host.Asset("simplePts", go =>
		{
			World.Make("inside", go.transform, typeof(tk2dSprite));
			go.AddComponent<Pooled>(); go.AddComponent<timeline_ptsClip>();
		}));
		GameObject pts = Pooled.instantiate("simplePts");
		World.Frames(52);
		Assert.True(pts.GetComponent<Pooled>().pooled);
		Assert.Equal("Pool", pts.transform.parent.name);
		Assert.Empty(UnityEngine.Host.errors);
	}
}
