using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

//the pillar that raises a team's points at the debrief, with the tokens of the matches it won
public class DebriefColumn : MonoBehaviour
{
	public Team myTeam;
	public Transform columnWriting;	//holds the "points" text riding on the column
	public tk2dSprite[] tokenSlots = new tk2dSprite[0];	//first token first
	[System.NonSerialized]
	public bool alreadyFinishedPoints;
	//columns still going down before the medals show
	public static int toLower;
	static int medalOrder;	//medals shown so far, one after the other
	float downY;

	protected virtual void Awake()
	{
		Master.caller.Listen("undoColumns", putAway);
		Master.caller.Listen("hidePillars", putAway);
		Master.caller.Listen("lowerPillars", lower);
		Master.caller.Listen("showMedals", showMedals);
	}

	public virtual void reset()
	{
		alreadyFinishedPoints = false;
		downY = transform.position.y;
		setNumMatchsWon(myTeam != null ? myTeam.tokens : new List<string>(), false);
	}

	//shows a token per match won (the level's); the one just won pops in
	public void setNumMatchsWon(List<string> tokens, bool justWon)
	{
		for(int i = 0; i < tokenSlots.Length; i++)
		{
			bool won = i < tokens.Count;
			tokenSlots[i].gameObject.SetActive(won);
			if(won) tokenSlots[i].SetSprite("debrief_token_" + tokens[i] + "_004");
		}
		if(justWon && tokens.Count > 0 && tokens.Count <= tokenSlots.Length)
		{
			Transform last = tokenSlots[tokens.Count - 1].transform;
			last.localScale = new Vector3(2, 2, 1);
			PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(last, 0.33f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack), "token" + GetInstanceID());
		}
	}

	//where the reward star brings the token of that number
	public Transform getTarget(int token)
	{
		return tokenSlots[token - 1].transform;
	}

	void putAway()
	{
		alreadyFinishedPoints = false;
		gameObject.SetActive(false);
	}

	void lower()
	{
		if(!gameObject.activeSelf) return;
		Vector3 pos = transform.position;
		pos.y = downY;
		PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(transform, 0.8f, new TweenParms().Prop("position", pos).Ease(EaseType.EaseInOutQuad).OnComplete(lowered), "column" + GetInstanceID());
	}

	void lowered()
	{
		if(--toLower != 0) return;
		medalOrder = 0;
		FPI.showMedalsForReal();
	}

	//the team's medals land on the medal displays of the column, in turn
	void showMedals()
	{
		if(!gameObject.activeSelf || myTeam == null) return;
		int team = PlayerManager.teams.IndexOf(myTeam);
		List<string> medals = FPI.instance.medalsToPlayers[team];
		foreach(MedalDisplay m in GetComponentsInChildren<MedalDisplay>())
			if(medals.Count > 0) m.showMedal(medals, team, medalOrder++);
	}
}
