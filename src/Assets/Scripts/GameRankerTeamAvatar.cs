/*
 * Shows one team's portrait in a ranking slot, using the child sprites player, player1 and
 * player2, each with a matching dead overlay. setMyTeam picks the sprites from the team's colors
 * and from whether the mode is a team mode. kill shows the overlay over the portrait whose sprite
 * name holds the dead player's color, and unkill or the resetRanker event clears the overlays.
 * copyFrom mirrors another avatar's visible sprites onto this one.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
public class GameRankerTeamAvatar : MonoBehaviour {
	private Team team;
	public bool hd;

	void Start() {
		Master.caller.Listen("resetRanker",resetTeams);
	}

	void resetTeams() {
		RemovePicture(false);
	}

	/// <summary>
	/// Team modes show one team_ sprite per player inside a frame, with the second only for
	/// two-player teams; other modes show a single ranking sprite. A CPU player adds _cpu, so color
	/// 3 gives ranking3_cpu.
	/// </summary>
	public void setMyTeam(Team tm) {
		team = tm;
		if (FPI.sessionStats.currentMode.Contains("Team"))
        {
			transform.FindChild("player1").renderer.enabled = true;
			transform.FindChild("player1").GetComponent<tk2dSprite>().SetSprite("team_"+team.players[0].color + (team.players[0].isAI?"_cpu":string.Empty));

            if (tm.isTwo)
            {
				transform.FindChild("player2").renderer.enabled = true;
				transform.FindChild("player2").GetComponent<tk2dSprite>().SetSprite("team_"+team.players[1].color + (team.players[1].isAI?"_cpu":string.Empty));
			}else{
				transform.FindChild("player2").renderer.enabled = false;
			}

			transform.FindChild("player").renderer.enabled = true;
			transform.FindChild("player").GetComponent<tk2dSprite>().SetSprite("frame");

			renderer.enabled = true;
		}else{
			transform.FindChild("player1").renderer.enabled = false;
			transform.FindChild("player2").renderer.enabled = false;
			transform.FindChild("player").renderer.enabled = true;
			transform.FindChild("player").GetComponent<tk2dSprite>().SetSprite("ranking"+team.players[0].color + (team.players[0].isAI?"_cpu":string.Empty));
		}

        unkill();

    }

    /// <summary>
    /// Sets all six portrait and overlay renderers at once; resetTeams passes false, which blanks
    /// the slot.
    /// </summary>
    private void RemovePicture(bool value)
    {
        var k = new Renderer[] { transform.FindChild("dead").renderer, transform.FindChild("player").renderer, transform.FindChild("dead2").renderer, transform.FindChild("player2").renderer, transform.FindChild("dead1").renderer, transform.FindChild("player1").renderer };

        foreach(var r in k)
        {
            r.enabled = value;
        }
    }

    /// <summary>
    /// Matches by text: color 3 matches any visible sprite name containing "3". The frame sprite
    /// holds no color, so in team modes the check falls through to player1 and player2, and only
    /// the first match gets an overlay.
    /// </summary>
    internal void kill(int p){

		if(transform.FindChild("player").GetComponent<tk2dSprite>().CurrentSprite.name.Contains(p.ToString()) && transform.FindChild("player").renderer.enabled){
			transform.FindChild("dead").renderer.enabled = true;
		}else if(transform.FindChild("player1").GetComponent<tk2dSprite>().CurrentSprite.name.Contains(p.ToString()) && transform.FindChild("player1").renderer.enabled){
			transform.FindChild("dead1").renderer.enabled = true;
		}else if(transform.FindChild("player2").GetComponent<tk2dSprite>().CurrentSprite.name.Contains(p.ToString()) && transform.FindChild("player2").renderer.enabled){
			transform.FindChild("dead2").renderer.enabled = true;
		}

	}

	public void unkill(){
		transform.FindChild("dead1").renderer.enabled = transform.FindChild("dead").renderer.enabled = transform.FindChild("dead2").renderer.enabled = false;
	}

	/// <summary>
	/// Each sprite child of source needs a same-named child here. Visible ones are re-sprited, with
	/// _hd appended when hd is set, except hud_slot, which keeps its sprite. The position is copied
	/// and the debrief line unrolls last.
	/// </summary>
	internal void copyFrom(GameRankerTeamAvatar source) {
        gameObject.SetActive(true);
		var things = source.GetComponentsInChildren<tk2dSprite>();
		int i = things.Length;
		while(i-->0){
			var thing = things[i];
			var myThing = transform.FindChild(thing.name).GetComponent<tk2dSprite>();
			myThing.renderer.enabled = thing.renderer.enabled;
			if(myThing.renderer.enabled){
				if(myThing.name != "hud_slot"){
					myThing.SetSprite(thing.CurrentSprite.name + (hd ? "_hd" : string.Empty));
				}
			}
		}
		transform.localPosition = source.transform.localPosition;
		GetComponent<BombDebriefLine>().unroll();
    }
}
