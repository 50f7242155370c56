using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// C9, C10, D*: a level session and a match, from the level scene's Initializer to the debriefs.
// The test plays the host (tests/Matches.cs): the "UI" scene's pages the match uses, the level scene, the prefabs.
public class MatchTests
{
	// C9: the level scene's Initializer starts the session: "ready", "set", "go"; a human's Start pauses and resumes;
	// restart ends the level and loads it again; endGameplay goes back to the interface and loads "dummy"
	[Fact]
	public void LevelSessionReadySetGoPauseRestartAndEnd()
	{
		Matches.Reset("Goat Chase", false, true);
		List<string> heard = new List<string>();
		GameMaster.startLevel("level_01_toto");
		// One frame lets the level scene load before listening to the session's caller.
		World.Frames(1);
		// x is a per-iteration copy, so each listener records its own name even where the foreach
		// variable is shared.
		foreach (string e in new[] { "ready", "set", "go" }) { string x = e; GameMaster.caller.Listen(x, () => heard.Add(x)); }
		// 200 frames cover "ready", "set" and "go".
		World.Frames(200);
		Assert.Equal(new[] { "ready", "set", "go" }, heard);
		Assert.Equal(2, PlayerManager.allChars.Length);
		Assert.True(UI.getPage("hud").shown);

		World.Frames(120);
		Assert.True(GameMaster.canPause);
		// Button 7 is held for 2 frames and released. The next press is then a separate one, and
		// it resumes the game.
		Input.SetKey(KeyCode.Joystick1Button7, true);
		World.Frames(2);
		Input.SetKey(KeyCode.Joystick1Button7, false);
		Assert.Equal(ActiveState.Pause, GameMaster.gameState);
		Assert.True(UI.getPage("sc_pause").shown);
		World.Frames(2);
		Input.SetKey(KeyCode.Joystick1Button7, true);
		World.Frames(2);
		Input.SetKey(KeyCode.Joystick1Button7, false);
		Assert.Equal(ActiveState.Play, GameMaster.gameState);
		Assert.False(UI.getPage("sc_pause").shown);

		// powers started, then a restart before the box comes: the new level has none until its own "startPower"
		FPI.sessionStats.powerupFrequency = 1;
		GameMaster.caller.Call("startPower");
		GameMaster.restart();
		World.Frames(10);
		Assert.Equal("level_01_toto", Application.loadedLevelName);
		Assert.Equal(2, PlayerManager.allChars.Length);
		Assert.NotNull(GameMaster.helper);
		// 1500 frames are enough for a box to come at this frequency, as C10 shows.
		World.Frames(1500);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<BonusBlock>());

		// quitting likewise: the level's delays and updates end with it
		GameMaster.caller.Call("startPower");
		GameMaster.endGameplay();
		World.Frames(2);
		Assert.Equal("dummy", Application.loadedLevelName);
		Assert.Equal(ActiveState.Interface, GameMaster.gameState);
		bool propagated = false;
		// The listener is added after quitting. Nothing from the old level may fire "propagate" in
		// 1500 frames.
		GameMaster.caller.Listen("propagate", () => propagated = true);
		World.Frames(1500);
		Assert.False(propagated);
		Assert.Empty(Host.errors);
	}

	// C10: GameHelper spawns PlayerManager's players from their prefabs at the spawn points, drops a power box on
	// a BonusTarget once powers start, and finishGame runs the end: finish popup, the players frozen, then the interface
	[Fact]
	public void MatchSpawnsPlayersPowerBoxAndFinishes()
	{
		Matches.Reset("Goat Chase", false, true);
		FPI.sessionStats.powerupFrequency = 1;
		List<string> heard = Matches.Play("startPower", "finishGame");
		MainChar[] chars = PlayerManager.allChars;
		// allChars lists player 2, the AI, first, and player 1, the human, second.
		Assert.Equal(new[] { 2, 1 }, Array.ConvertAll(chars, c => c.mp.myPlayer));
		Assert.IsType<MainCharAI>(chars[0]);
		Assert.IsType<MainChar>(chars[1]);
		Assert.Same(chars[0], PlayerManager.getPlayerInfoFromPlayer(2).mChar);

		GameMaster.caller.Call("startPower");
		World.Frames(1500);
		BonusBlock box = GameMaster.helper.currentBonus.GetComponent<BonusBlock>();
		// The box sits over the BonusTarget at (640, 300), with z 122.
		Assert.Equal(new Vector3(640, 300, 122), box.transform.position);

		GameMaster.helper.finishGame();
		World.Frames(2);
		Assert.True(UI.getPage("pop_finish").shown);
		Assert.Equal(ActiveState.PlayAlternative, GameMaster.gameState);
		// 2 + 198 = 200 frames let the end run through.
		World.Frames(198);
		Assert.Equal(new[] { "startPower", "finishGame" }, heard);
		Assert.Empty(Host.errors);
	}

	// D1: the live ranking puts the leading team's avatar in the first slot, calls "GameNearEnd" as the leader nears
	// the target, and at the target score ends the game
	[Fact]
	public void LiveRankingNearEndAndTargetScoreFinish()
	{
		Matches.Reset("Goat Chase", false, true);
		List<string> heard = Matches.Play("GameNearEnd", "finishGame");
		MainChar human = PlayerManager.getPlayerInfoFromPlayer(1).mChar;
		// 2000 points is enough for "GameNearEnd" but not for the target. 3000 reaches it.
		human.points = 2000;
		World.Frames(60);
		Assert.Equal(new[] { "GameNearEnd" }, heard);
		Assert.Same(human.myTeam, PlayerManager.bestScoreTeam);
		Assert.Equal(GameRanker.instance.transform.FindChild("ingameRanking1").localPosition, human.myTeam.myAvatar.transform.localPosition);
		// The points are shown with a thousands separator.
		Assert.Equal("2,000", GameRanker.instance.transform.FindChild("leader/points").GetComponent<tk2dTextMesh>().text);

		human.points = 3000;
		World.Frames(5);
		Assert.True(GameRanker.gameFinished);
		Assert.Equal(new[] { "GameNearEnd", "finishGame" }, heard);
		Assert.Empty(Host.errors);
	}
}
