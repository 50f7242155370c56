/*
 * Ranks teams by score in bomb mode and moves each team avatar to its rank slot. It also hands off
 * to the medal board for the end-of-round debrief: zoomIn hides the avatars and lets the board
 * award pointsToDistribute, and comeBack reverses that.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Bomb mode ranker.
/// </summary>
public class BombModeRanker : GameRanker
{
	#region Fields

	private Vector3 initScale;

	private Vector3 initPos;

	private BombModeDebriefer myDebriefVersion;

	/// <summary>
	/// Player indices to award, one entry per medal, read by the debrief 40 delay units after
	/// zoomIn.
	/// </summary>
	public List<int> pointsToDistribute = new List<int>();
	#endregion
	#region Methods

	private void Start()
	{
		initScale = transform.localScale;
		initPos = transform.position;
		bombInstance = this;
		myDebriefVersion = BombModeDebriefer.instance;
	}

	public override void start()
	{
		pointsToDistribute = new List<int>();
		base.start();
		update(true);
	}

	public override void update(bool instant)
	{
		// Adds one tick per update call, including the instant call made by start.
		PlayerStats.totalTime++;
		var hasChanges = false;
		var teams = PlayerManager.ScorePointsRanks(out hasChanges, true);
		var i = teams.Length;

		while (i-- > 0)
		{
			var team = teams[i];

			// Avatars move only when the ranking changed or an instant placement is requested;
			// index i is the rank slot.
			if (hasChanges || instant)
			{
				displace(team.myAvatar.gameObject, i, instant);
			}
		}
	}

	public void comeBack()
	{
		BombModeDebriefer.instance.comeBack(transform, pup, this);
	}

	public void enableHeads(bool active)
	{
		var i = PlayerManager.teams.Count;

		while (i-- > 0)
		{
			if (PlayerManager.teams[i].myAvatar != null)
				PlayerManager.teams[i].myAvatar.gameObject.SetActive(active);
		}
	}

	public void zoomIn()
	{
		myDebriefVersion.zoomIn(transform, FPI.instance.interfacePuppetMaster);

		PuppetMaster.WaitToDo(() => { myDebriefVersion.addMedals(pointsToDistribute); }, 40);

		enableHeads(false);
	}

	#endregion
}
