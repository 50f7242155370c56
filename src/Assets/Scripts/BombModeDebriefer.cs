/*
 * Drives the enlarged end-of-round medal board for bomb mode. zoomIn activates it, copies each
 * team avatar from the ranker's transform via copy, and tweens it from the ranker's spot to a
 * larger one. addMedals then schedules one addMedal per entry. Each addMedal records a token, a
 * point and a medal for the scoring player's team, and declares a winner once that team's tokens
 * reach the match target. reorder re-sorts the lines by rank, and comeBack shrinks the board back
 * onto the ranker.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class BombModeDebriefer : MonoBehaviour
{
	/// <summary>
	/// Set by Awake on the board whose team flag is clear; teamInstance holds the board whose flag
	/// is set.
	/// </summary>
	public static BombModeDebriefer instance;
	
	public bool team;
	
	public static BombModeDebriefer teamInstance;
	
	public static int lastMedalAdded;

	#region Methods

	/// <summary>
	/// Registers the board in the static slot chosen by team, then hides it until zoomIn or copy
	/// activates it.
	/// </summary>
	private void Awake()
	{
		if (!team)
		{
			instance = this;
		}
		else
		{
			teamInstance = this;
		}
		gameObject.SetActive(false);
	}

	internal void copy(Transform source)
	{
		gameObject.SetActive(true);
		// Clears the medals on every child line first; each child is expected to carry a
		// BombDebriefLine, and children are matched to avatars by name below.
		var i = transform.childCount;

		while (i-- > 0)
		{
			transform.GetChild(i).GetComponent<BombDebriefLine>().hideAll();
		}

		var children = source.GetComponentsInChildren<GameRankerTeamAvatar>();

		i = children.Length;

		while (i-- > 0)
		{
			var child = children[i];
			transform.FindChild(child.name).GetComponent<GameRankerTeamAvatar>().copyFrom(child);
		}

		// Caches the Puppet that addMedals and the reorder tweens use, so copy must run before
		// addMedals.
		pup = GetComponent<Puppet>();
		GameRanker.instance.update(true);
		FPI.instance.debriefing = true;
	}

	private Puppet pup;

	internal void zoomIn(Transform toTrans, Puppet pup)
	{
		gameObject.SetActive(true);
		copy(toTrans);
		transform.position = toTrans.position;
		transform.localScale = toTrans.localScale;
		// The target moves right as fewer teams play and drops 20 units per match needed: with 2
		// teams and 3 matches it is (780, -420, -200).
		var dest = new Vector3(640f, -360, -200f);
		dest.x += (4 - PlayerManager.teams.Count) * 70f;

		if (FPI.sessionStats.headHunter && FPI.sessionStats.currentMode != "Team Explosive Goat")
		{
			dest.y -= FPI.sessionStats.numMatchesToWinBombHeadHunt * 20;
		}
		else
		{
			dest.y -= FPI.sessionStats.numMatchesToWinBomb * 20;
		}

		// Tweens to twice the source scale under the id that comeBack also uses.
		pup.Tween(transform, 0.25f,
				new TweenParms().Prop("position", dest)
					.Prop("localScale", transform.localScale * 2f), "scaling");
	}

	public void addMedal(int player)
	{
		var chosenTeam = PlayerManager.getTeamFromPlayer(player);

		var para = transform.FindChild(chosenTeam.myAvatar.name).gameObject;

		// The size of the token list decides the win below, at one token per medal.
		chosenTeam.tokens.Add(FPI.currentInfo.systemName);

		chosenTeam.players[0].mChar.points++;

		// Outside pure demo play and not on the last round, showdown tallies count the win for the
		// human or the AI according to the team's first player, and AI difficulty is derived
		// again.
		if ((FPI.sessionStats.demoMode == false || FPI.sessionStats.showdown == true) && FPI.last == false)
		{
			if (chosenTeam.players[0].isAI == false)
			{
				FPI.currShowdownVictory++;
			}
			else
			{
				FPI.currShowdownDefeat++;
			}

			FPI.sessionStats.aiDifficulty = FPI.instance.getAIDiffShowdown();
		}

		para.GetComponent<BombDebriefLine>().addMedal(FPI.currentInfo.systemName);

		// Head hunt outside team modes uses its own match target and a flat gauge gain; other
		// modes add 2000 per character not alive, e.g. 4 characters with 1 alive adds 6000.
		int numMatches = FPI.sessionStats.numMatchesToWinBomb;

		if (FPI.sessionStats.headHunter && !FPI.sessionStats.currentMode.Contains("Team"))
		{
			if (!FPI.sessionStats.demoMode && CameoCollection.inst.hasRandomCameoToUnlock() && !FPI.sessionStats.attractMode && !Master.early)
			{
				NextCameoUnlockGauge.inst.add(2000);
			}
			numMatches = FPI.sessionStats.numMatchesToWinBombHeadHunt;
		}
		else if (!FPI.sessionStats.demoMode && CameoCollection.inst.hasRandomCameoToUnlock() && !FPI.sessionStats.attractMode && !Master.early)
		{
			NextCameoUnlockGauge.inst.add(2000 * (PlayerManager.allChars.Length - PlayerManager.numAlivePeople));
		}

		// Reaching the target cancels the pending reorder and end-of-debrief calls that addMedals
		// scheduled, before the winner is announced.
		if (chosenTeam.tokens.Count >= numMatches)
		{
			FPI.instance.interfacePuppetMaster.CancelWaitToDo("debrief1");
			FPI.instance.interfacePuppetMaster.CancelWaitToDo("canEndDebrief");
			FPI.instance.WinnerBomb(chosenTeam.players[0].color);

			if (!FPI.showVersus && !FPI.showBigWinner)
			{
				reorder();
			}
		}
	}

	public void addMedals(List<int> medals)
	{
		var i = -1;
		
		// Medals are staggered 35 delay units apart; thei copies the index so each closure reads
		// its own entry, and only medals after the first play the sound.
		while (++i < medals.Count)
		{
			int thei = i;
			if (i != 0)
			{
				pup.WaitToDo(() =>
				{
					addMedal(medals[thei]);
					AudioController.Play("ui_finish_perc");
				}, i * 35);
			}
			else
			{
				pup.WaitToDo(() => { addMedal(medals[thei]); }, i * 35);
			}
		}

		Debug.Log(">> (" + !FPI.sessionStats.demoMode + " || " + FPI.sessionStats.showdown + ") && " + !FPI.last);

		if (FPI.sessionStats.demoMode == false || FPI.sessionStats.showdown == true)
		{
			if (FPI.last == false)
			{
				// After the loop i equals medals.Count: with 3 medals the last medal lands at 70,
				// reorder at 103 and the end-of-debrief call at 110.
				pup.WaitToDo(reorder, i * 35 - 2, "debrief1");
				FPI.instance.interfacePuppetMaster.WaitToDo(FPI.canEndDebrief, i * 35 + 5, "canEndDebrief");
			}
		}
	}

	/// <summary>
	/// Refreshes the ranker first and waits 2 delay units so reorder2 reads positions taken after
	/// that update.
	/// </summary>
	private void reorder()
	{
		GameRanker.instance.update(true);
		PuppetMaster.WaitToDo(reorder2, 2);
	}

	private void reorder2()
	{
		// FindPositions maps avatar names to local positions, and each child with that name is
		// tweened to its position.
		var positions = GameRanker.instance.FindPositions();

		foreach (var pair in positions)
		{
			var child = transform.FindChild(pair.Key).gameObject;

			pup.Tween(child.transform, 0.6f,
					new TweenParms().Prop("localPosition", pair.Value).Ease(EaseType.EaseInOutQuart), "reorder " + pair.Key);
		}
	}

	internal void comeBack(Transform toTrans, Puppet pup, BombModeRanker bombModeRanker)
	{
		// Restores the ranker's position and scale; when the tween ends it shows the ranker heads
		// again and hides this board.
		pup.Tween(transform, 0.25f,
				new TweenParms().Prop("position", toTrans.position)
					.Prop("localScale", toTrans.localScale)
					.OnComplete(delegate 
					{
						bombModeRanker.enableHeads(true);
				
						gameObject.SetActive(false);
					}), "scaling");
	}
	#endregion
}
