using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// D4, D6, D7: the debriefs after a classic match, the tournament's medals, its winner and the showdown.
// The test plays the host (tests/Matches.cs), with the debrief page of the "UI" scene: its totos and their columns.
public class DebriefTests
{
	// the transition's art: a cover whose third frame calls "transit"
	class Cover : Timeline
	{
		protected override void getFile()
		{
			// Four frames, each left empty, so the timeline runs with no art; instructions must be
			// just as long, and index 2 is the third frame.
			frames = new FrameInTransform[4][];
			for (int i = 0; i < 4; i++) frames[i] = new FrameInTransform[0];
			instructions = new Instruction[4];
			instructions[2] = new Instruction("event", "transit");
			// "show" starts at frame 0, so "transit" fires two frames after a show begins.
			labels = new Dictionary<string, int> { { "show", 0 } };
		}
	}

	// the debrief page with its totos (MainChars of the interface; its Show reaction places them) and their columns of points and tokens
	static void DebriefPage(Transform ui)
	{
		// Each name gets its own Page, so every lookup by name during the debrief finds one.
		foreach (string name in new[] { "pressStart2", "Spotlight", "sc_debriefCollector", "pop_Winner", "whiteFlash", "DarkBG4", "versusLost", "DarkBG",
			"coloredBG1", "coloredBG2", "coloredBG3", "coloredBG4", "versus", "versus2", "versus3", "versusWarning", "tournamentWon",
			"tournamentWonNoShowdown", "sc_noPageForBomb", "goatoverlay", "MainInterfaceParallax", "sc_modeSelect", "sc_mainMenu",
			"GameModeSelecter2", "sc_cameoList", "DarkBG3" }) World.Make(name, ui, typeof(Page));
		Menus.ModeMenu(ui);
		World.Make("finish", ui, typeof(tk2dSprite), typeof(TranslatorImage));
		// The winner's popup gets a Cover too, so it has a "show" label and a "transit" event of
		// its own.
		UI.getItem("pop_Winner").AddComponent<Cover>();
		World.Make("transition", ui, typeof(Cover), typeof(Transition));
		World.Make("BombModeDebriefer", ui, typeof(Puppet), typeof(BombModeDebriefer));
		Transform page = UI.getItem("sc_debrief").transform;
		page.gameObject.AddComponent<ReactionActivateTotos>().distributeSpan = 200;
		for (int i = 1; i <= 4; i++)
		{
			GameObject toto = World.Make("toto" + i, page, typeof(UIToto));
			Matches.Toto(toto, typeof(MainChar));
			// Interface state, like the columns below, so they run while PuppetMaster.gameState is
			// Interface.
			toto.GetComponent<Puppet>().activeState = ActiveState.Interface;
			toto.GetComponent<MultiPlayerInterface>().myPlayer = i;
			// Eight empty slots; no animation is ever set in them.
			toto.GetComponent<MainChar>().anims = new tk2dSpriteAnimation[8];
			GameObject column = World.Make("column" + i, page, typeof(Puppet), typeof(ShakerPuppet), typeof(DebriefColumn));
			column.GetComponent<Puppet>().activeState = ActiveState.Interface;
			DebriefColumn c = column.GetComponent<DebriefColumn>();
			// The column writes on its own transform.
			c.columnWriting = column.transform;
			World.Make("points", column.transform, typeof(tk2dTextMesh));
			c.tokenSlots = new[] { World.Make("token1", column.transform, typeof(tk2dSprite)).GetComponent<tk2dSprite>(),
				World.Make("token2", column.transform, typeof(tk2dSprite)).GetComponent<tk2dSprite>() };
			toto.GetComponent<UIToto>().column = c;
			// its two medal sockets (the medal's art and title) and their shadows
			Transform medals = World.Make("medals", column.transform).transform, shadows = World.Make("shadows", medals).transform;
			for (int m = 1; m <= 2; m++)
			{
				// A shadow is named like its medal, since Medals finds it by "shadows/" plus the
				// image's parent name.
				World.Make("medal" + m, shadows, typeof(tk2dSprite));
				GameObject medal = World.Make("medal" + m, medals);
				World.Make("image", medal.transform, typeof(tk2dSprite));
				World.Make("text", medal.transform, typeof(tk2dSprite), typeof(TranslatorImage));
				medal.AddComponent<MedalDisplay>();
			}
		}
		// the interface's pooled prefabs: the reward star and its circle
		foreach (Type kind in new[] { typeof(RewardStar), typeof(Ticercle) })
			Host.RegisterResource(kind == typeof(RewardStar) ? "rewardStar" : "ticercle", Host.Asset(kind.Name, go =>
			{
				foreach (Type t in new[] { typeof(tk2dSprite), typeof(Puppet), typeof(ParticleSystem), typeof(Pooled), kind }) go.AddComponent(t);
				go.GetComponent<Puppet>().activeState = ActiveState.Interface;
			}));
	}

	// a classic match between a human (player 1) and a computer (player 2) played to "go", the debrief's totos started
	// once in the menus before it
	static void Match(int matchesToWin)
	{
		// A fresh four-slot array, so no toto from an earlier test stays in UIToto.totos, which
		// Points indexes.
		World.Set(typeof(UIToto), "totos", new UIToto[4]);
		FPI.last = false;
		Matches.Reset("Goat Chase", DebriefPage, false, true);
		FPI.sessionStats.numMatchesToWin = matchesToWin;
		foreach (string name in new[] { "particles/fireworkExpl", "particles/fireworkExpl2", "particles/fireworkExpl3" })
			Host.RegisterResource(name, Host.Asset(name, go => { go.AddComponent<Puppet>(); go.AddComponent<Pooled>(); go.AddComponent<FireworkExplosion>(); }));
		// The page is active under Interface state for two frames, then both go back to Play
		// before the transition is set up and the match starts.
		UI.getItem("sc_debrief").SetActive(true);
		PuppetMaster.gameState = ActiveState.Interface;
		World.Frames(2);
		UI.getItem("sc_debrief").SetActive(false);
		PuppetMaster.gameState = ActiveState.Play;
		UI.getItem("transition").GetComponent<Transition>().init();
		Matches.Play();
	}

	/// <summary>
	/// Players count from 1 and totos from 0, so player 1 reads totos[0].
	/// </summary>
	static tk2dTextMesh Points(int player) { return UIToto.totos[player - 1].column.transform.FindChild("points").GetComponent<tk2dTextMesh>(); }

	// D4 (and the end of C10): finishGame sends the players up, the debrief's totos come down on their columns, the columns
	// count the points, the best team wins the level's token, "press start" shows; endDebrief starts the next match
	[Fact]
	public void ClassicDebriefCountsPointsAndGivesTheWinnerAToken()
	{
		Match(2);
		// 1200 against 500: player 1's team takes the token, and its count shows with a thousands
		// separator as "1,200pts".
		PlayerManager.getPlayerInfoFromPlayer(1).mChar.points = 1200;
		PlayerManager.getPlayerInfoFromPlayer(2).mChar.points = 500;
		World.Frames(5);
		GameMaster.helper.finishGame();
		World.Frames(1000);
		Team winner = PlayerManager.getTeamFromPlayer(1);
		// The token is the level's systemName.
		Assert.Equal(new[] { FPI.currentInfo.systemName }, winner.tokens);
		Assert.Empty(PlayerManager.getTeamFromPlayer(2).tokens);
		Assert.Equal("1,200pts", Points(1).text);
		Assert.Equal("500pts", Points(2).text);
		Assert.True(UI.getPage("pressStart2").shown);
		Assert.False(FPI.instance.debriefing);

		// Kept so the next match can be shown to spawn a new character.
		MainChar before = PlayerManager.getPlayerInfoFromPlayer(1).mChar;
		FPI.instance.endDebrief(null);
		World.Frames(30);
		Assert.False(UI.getPage("sc_debrief").shown);
		Assert.Equal("level_01_toto", Application.loadedLevelName);
		Assert.NotSame(before, PlayerManager.getPlayerInfoFromPlayer(1).mChar);
		// Still one token after the next match loads, so none is given twice.
		Assert.Single(winner.tokens);
		Assert.Empty(Host.errors);
	}

	// the medals shown on a team's column: their pictures once their art shows with its shadow under it
	static List<string> Medals(Team team)
	{
		// Array.Find gives null when no column holds the team, and FindChild then throws.
		Transform medals = Array.Find(UnityEngine.Object.FindObjectsOfType<DebriefColumn>(), c => c.myTeam == team).transform.FindChild("medals");
		// A medal counts only when its image and its shadow both render and its sprite has a name.
		return new[] { 1, 2 }.Select(n => medals.FindChild("medal" + n + "/image").GetComponent<tk2dSprite>()).Where(image => image.renderer.enabled
			&& medals.FindChild("shadows/" + image.transform.parent.name).renderer.enabled && image.CurrentSprite.name != "").Select(image => image.CurrentSprite.name).ToList();
	}

	// D6, D7: the tournament's last match: its winner's token ends the tournament, the medals go to the teams from their
	// stats, the winner's colour and popup show with fireworks, the columns go down and the medals land on them in turn,
	// then "press start"; after it, endOnWinner takes the game back to the mode menu
	[Fact]
	public void TournamentEndGivesMedalsFromStatsAndCelebratesTheWinner()
	{
		// One match to win, so this match ends the tournament.
		Match(1);
		Team human = PlayerManager.getTeamFromPlayer(1), computer = PlayerManager.getTeamFromPlayer(2);
		PlayerManager.getPlayerInfoFromPlayer(1).mChar.points = 900;
		// 100 coins against 0 should earn the human "moneygrubber".
		human.playerStats.coinGet = 100;
		computer.playerStats.coinGet = 0;
		World.Frames(5);
		GameMaster.helper.finishGame();
		World.Frames(900);
		Assert.True(FPI.last);
		Assert.True(human.playerStats.hasWon);
		Assert.Contains("moneygrubber", Master.stats.progressionStats.medalsShown);
		Assert.True(UI.getPage("coloredBG" + human.players[0].color).shown);
		Assert.True(UI.getPage("pop_Winner").shown);
		Assert.Contains("Goat Chase", Master.stats.progressionStats.played);
		// At 900 frames the medals are still landing; 400 more frames bring "press start".
		Assert.False(UI.getPage("pressStart2").shown);

		World.Frames(400);
		Assert.True(UI.getPage("pressStart2").shown);
		Assert.Contains("medal_moneygrubber", Medals(human));
		Assert.NotEmpty(Medals(computer));
		// Every medal in FPI.randOrder lands on one of the two columns.
		Assert.Equal(FPI.randOrder.Count, Medals(human).Count + Medals(computer).Count);

		// "press start" after the winner (endOnWinner): the game ends, back to a new session on the mode menu (its balloon goat still there)
		FPI.isThereAFloatingGoat = true;
		FPI.instance.endDebrief(null);
		World.Frames(60);
		Assert.False(FPI.last);
		Assert.Equal("dummy", Application.loadedLevelName);
		Assert.False(UI.getPage("sc_debrief").shown);
		Assert.True(UI.getPage("sc_modeSelect").shown);
		Assert.True(UI.getPage("GameModeSelecter").shown);
		Assert.Same(FPI.normalSessionStats, FPI.sessionStats);
		Assert.Equal("Goat Chase", FPI.sessionStats.currentMode);
		Assert.Empty(PlayerManager.teams);
		Assert.Empty(Host.errors);
	}

	// D7: the showdown against the computer ends on the bomb debrief's winner: a computer's win raises its level and shows
	// the lost page, a human's win halves it less 5 (down to -2); the next showdown's AI difficulty follows the level
	[Fact]
	public void ShowdownWinnerAdaptsTheComputerLevel()
	{
		Match(1);
		FPI.sessionStats.showdown = true;
		// Worked levels: computer win 9 → 10; human win 10 / 2 − 5 = 0; again 0 / 2 − 5 = −5, held
		// at −2.
		FPI.computerWonLevel = 9;
		PlayerInfo human = PlayerManager.getPlayerInfoFromPlayer(1), computer = PlayerManager.getPlayerInfoFromPlayer(2);
		FPI.instance.WinnerBomb(computer.color);
		World.Frames(70);
		Assert.Equal(10, FPI.computerWonLevel);
		Assert.True(UI.getPage("versusLost").shown);
		Assert.True(UI.getPage("coloredBG" + computer.color).shown);
		// Difficulty 1 at level 10, 2 at level 0, 3 at level −2.
		Assert.Equal(1, FPI.instance.getAIDiffShowdown());

		FPI.instance.WinnerBomb(human.color);
		World.Frames(70);
		Assert.Equal(0, FPI.computerWonLevel);
		Assert.Equal(2, FPI.instance.getAIDiffShowdown());
		FPI.instance.WinnerBomb(human.color);
		World.Frames(200);
		Assert.Equal(-2, FPI.computerWonLevel);
		Assert.Equal(3, FPI.instance.getAIDiffShowdown());
		Assert.Empty(Host.errors);
	}
}
