/*
 * Controls a marker that follows a character and snaps into one of two team slots when that
 * character is far enough left or right. teams[t][0] and teams[t][1] are the two slots of team t,
 * and the static teamAssoc maps each slot to its occupant, or to null when empty. The lower myChar
 * is kept in slot 0. checkTeamOfMyChar runs on each update once setChar has run. goodTeams is
 * rebuilt on each anchor by a broadcast that any marker without a slot can clear.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class TeamSelecter : FollowingGoat {
	
	public int myChar;
	public Transform myClip;
	Vector3 origScale;

	public static Transform[][] teams = new Transform[2][];
	public static Dictionary<Transform,TeamSelecter> teamAssoc = new Dictionary<Transform, TeamSelecter>();
	public static bool goodTeams;

	
	void Awake () {
		origScale = transform.localScale;
		pup = GetComponent<Puppet>();
	}

	public void gotoTeam(int teamNum) {
		supposedToFollow = false;
		Transform clip = teams[teamNum][0];
		// If slot 0 holds someone with an equal or lower myChar, this marker takes slot 1 if it is
		// free. If slot 0 holds a higher myChar and slot 1 is free, that occupant is moved to slot
		// 1 by its own gotoTeam. If both slots are full, nothing is claimed and the marker stays
		// put.
		if (teamAssoc.ContainsKey(clip) && teamAssoc[clip] != null && teamAssoc[clip].myChar <= myChar){
			if (!teamAssoc.ContainsKey(teams[teamNum][1]) || teamAssoc[teams[teamNum][1]] == null ){
				clip = teams[teamNum][1];
				teamAssoc[clip] = this;
			}
		}
		else if (teamAssoc.ContainsKey(clip) && teamAssoc[clip] != null){ //the clip you are trying to get to is already being occupied by someone with a lower pos
			if (!teamAssoc.ContainsKey(teams[teamNum][1]) || teamAssoc[teams[teamNum][1]] == null ){
				teamAssoc[clip].gotoTeam(teamNum);
				teamAssoc[clip] = this;
			}
		}
		else if (teamAssoc.ContainsKey(clip)) { //associate your clip with you
			teamAssoc[clip] = this;
		}
		else{ //in a clean way add it
			teamAssoc.Add(clip,this);
		}
		// Acts only if the slot was actually claimed, and frees the slot held before.
		if (teamAssoc[clip] == this){
			if (myClip != null) //if you have a clip unassociate it from you
				teamAssoc[myClip] = null;
			myClip = clip;
			gotoClip(myClip);
		}

	}

	public void gotoChar() {
		supposedToFollow = true;
		beginFollow(toFollow,true);
		if (myClip != null) {
			//unlock old clip
			int teamNum = int.Parse(myClip.name.Substring(4,1))-1;
			teamAssoc[myClip] = null;
			myClip = null;
			// A marker in slot 1 then moves up into the freed slot.
			if (teamAssoc.ContainsKey(teams[teamNum][1]) && teamAssoc[teams[teamNum][1]] != null ){ //if there is a sibling, call him
				teamAssoc[teams[teamNum][1]].gotoTeam(teamNum);
			}
		}
		transform.position += new Vector3(0,0,-200);
		pup.Tween(transform, 0.3f, new TweenParms().Prop("localScale",origScale).OnComplete(anchorThere),"gotoClip");

		if (goodTeams){
			Master.caller.Call("checkIfGoodTeams");
			FPI.instance.teamsAreNotGood();
		}
	}

	void gotoClip (Transform clip) {
		upd = updateNone;
		pup.Tween(transform, 0.15f, new TweenParms().Prop("position",clip.position + new Vector3(0,0,-30)).Prop("localScale",clip.localScale).OnComplete(anchorThere),"gotoClip");
	}

	void anchorThere () {
		// Undoes part of the z offset used on the way, where gotoChar and gotoClip each bring the
		// marker forward.
		transform.position += new Vector3(0,0,60);
		goodTeams = true;
		Master.caller.Call("checkIfGoodTeams");
		// Read after the broadcast, so that any listener without a slot can clear it first.
		if (goodTeams){
			FPI.instance.teamsAreGood();
		}
	}

	void updateNone () { }

	internal void setChar(MainChar mainChar) {
		transform.localScale = origScale;
		goodTeams = false;
		pup.SetUpdate(checkTeamOfMyChar,"checkTeam");
		GetComponent<tk2dSprite>().SetSprite("ranking"+mainChar.myInfo.color+(mainChar.myInfo.isAI?"_cpu":string.Empty));
		Master.caller.Listen("checkIfGoodTeams",onCheckIfGoodTeams);

		transform.parent = mainChar.transform.parent;
		myChar = mainChar.mp.myPlayer;
		transform.position += new Vector3(0,0,-30);
		beginFollow(mainChar.topOfHead,true);
	}

	void checkTeamOfMyChar () {
		if (toFollow == null){
			return;
		}
		// x below 545 is team 0 and above 750 is team 1; in between, the marker returns to its
		// character.
		if (toFollow.position.x < 545) {
			if (myClip == null) gotoTeam(0);
		}
		else if (toFollow.position.x > 750) {
			if (myClip == null) gotoTeam(1);
		}
		else {
			if (myClip != null) gotoChar();
		}
	}

	public void stop () {
		pup.SetUpdate(null,"checkTeam");
	}

	public override void disappear () {
		gotoChar();
		base.disappear();
		// Listening stops here, and setChar starts it again.
		fake = false;
		Master.caller.CancelListen("checkIfGoodTeams",onCheckIfGoodTeams);
	}


	void onCheckIfGoodTeams () {
		if (myClip == null){
			goodTeams = false;
		}
	}


}
