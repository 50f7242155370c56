/*
 * Drives the mode menu. begin builds the list of available mode names from the child GameMode
 * entries, sorted top to bottom. changeMode selects an entry by index into that list and writes it
 * to FPI.sessionStats.currentMode. decideIfTeam then reads that value to open or close the team
 * panel, which is a clipped background plus the vs block. Instant changes apply the panel
 * immediately, while normal changes defer it by 33 through a named WaitToDo.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class GameModeSelecter : MonoBehaviour {

	string currentMode;
	/// <summary>
	/// Names of available modes in allModes order, rebuilt by begin. changeMode and selectNext
	/// index into this list.
	/// </summary>
	List<string> availableModes;
	GameMode[] allModes;
	int current;
	Puppet pup;
	public static GameModeSelecter inst;
	Vector3 origPos;

	/// <summary>
	/// Tracks whether the team panel is shown, so non-instant calls only animate on a real change.
	/// </summary>
	bool inTeamMode;

	tk2dClippedSprite bgTeam;
	tk2dClippedSprite vsBlock;

	void Awake () {
		origPos = transform.localPosition;
		pup = GetComponent<Puppet>();
		allModes = GetComponentsInChildren<GameMode>();
		// Descending localPosition.y, so an entry at y 100 sorts before one at −50 and index 0 is
		// the topmost.
		System.Array.Sort<GameMode>(allModes, comparer);
		bgTeam = GameObject.Find("backgroundMulti").GetComponent<tk2dClippedSprite>();
		vsBlock = GameObject.Find("vsBlock").GetComponent<tk2dClippedSprite>();
	}

	void OnEnabled(){
		inst = this;
	}

	int comparer(GameMode x, GameMode y){
		return y.transform.localPosition.y.CompareTo(x.transform.localPosition.y);
	}

	public bool modeIsAvailable(string mode){
		return transform.FindChild(mode).GetComponent<GameMode>().isAvailable;
	}

	/// <summary>
	/// isAvailable is evaluated twice per entry here, and each evaluation also refreshes its locks.
	/// The closing changeMode(0) requires at least one available mode.
	/// </summary>
	public void begin(){
		GetComponent<Page>().show(false,false);
		availableModes = new List<string>();
		foreach (GameMode mode in allModes){
			mode.showAvailable();
			if(mode.isAvailable){
				availableModes.Add(mode.name);
			}
		}
		changeMode(0, true);
	}

	public void changeMode(int mode, bool instant = false){

		// Starts a new session on every mode change, before currentMode is overwritten below.
		FPI.sessionStats.newSession(false);
		Transform modeT = transform.FindChild(availableModes[mode]).transform;
		if(instant){
			foreach (GameMode m in allModes){
				m.unselect();
			}
			modeT.GetComponent<GameMode>().select();
			pup.WaitToDo(()=>{Master.caller.Call("changeBalloon");},20);
		}else{
			foreach (GameMode m in allModes){
				m.unselect();
			}
			modeT.GetComponent<GameMode>().select();
			pup.WaitToDo(decideIfTeam,33,"decideIfTeam");
		}

		current = mode;
		FPI.sessionStats.currentMode = modeT.name;
		// decideIfTeam reads currentMode, so it must run after the assignment above. The deferred
		// non-instant call also sees the new value.
		if(instant){
			decideIfTeam(true);
		}
	}

	void decideIfTeam(){
		Master.caller.Call("changeBalloon");
		decideIfTeam(false);
	}

	/// <summary>
	/// Only "Team Goat", "Goat" and "Team Explosive Goat" show the team panel. instant forces the
	/// panel state to be reapplied even if inTeamMode already matches.
	/// </summary>
	void decideIfTeam(bool instant){
		if((FPI.sessionStats.currentMode=="Team Goat"||FPI.sessionStats.currentMode=="Goat"||FPI.sessionStats.currentMode=="Team Explosive Goat")){
			if(!inTeamMode || instant){
				enterTeamMode(instant);
				inTeamMode = true;
			}
		}else{
			if(inTeamMode || instant){
				inTeamMode = false;
				exitTeamMode(instant);
			}
		}
	}

	/// <summary>
	/// The animated path calls callTeam when the vs block's move completes. The instant path only
	/// sets the final values and does not call callTeam.
	/// </summary>
	void enterTeamMode(bool instant){
		if(instant){
			bgTeam.ClipRect = new Rect(0f, 0f, 1f, 1f);
			vsBlock.ClipRect = new Rect(0f, 0.015f,1f, 1f);
			vsBlock.transform.parent.localPosition = new Vector3(132, 302, -1014);
		}else{
			pup.Tween(bgTeam, 0.2f, new TweenParms().Prop("ClipRect", new Rect(0f, 0f, 1f, 1f)).Delay(0.1f).Ease(EaseType.EaseOutQuart), "bgShow");
			pup.Tween(vsBlock.transform.parent, 0.2f, new TweenParms().Prop("localPosition", new Vector3(132,302,-1014)).Ease(EaseType.EaseOutQuart).OnComplete(callTeam), "vsShow1");
			pup.Tween(vsBlock, 0.2f, new TweenParms().Prop("ClipRect", new Rect(0f, 0.015f, 1f, 1f)).Ease(EaseType.EaseOutQuart), "vsShow2");
		}
	}

	void callTeam(){
		FPI.instance.teamsAreNotGood();
		Master.caller.Call("beginTeamSelect");
	}

	/// <summary>
	/// Closes the panel by collapsing the background clip to zero width at x 0.5 and the vs block
	/// to zero height, and moving it up to y 410. On the instant path, the pressStartMode page is
	/// shown only after a wait of 120.
	/// </summary>
	void exitTeamMode(bool instant){
		if(instant){
			bgTeam.ClipRect = new Rect(0.5f, 0f, 0f, 1f);
			vsBlock.ClipRect = new Rect(0f, 0.015f,1f, 0f);
			vsBlock.transform.parent.localPosition = new Vector3(132f, 410f, -1014f);
			callUnteam(true);
		}else{
			callUnteam();
			pup.Tween(bgTeam, 0.2f, new TweenParms().Prop("ClipRect", new Rect(0.5f, 0f, 0f, 1f)).Ease(EaseType.EaseInQuart), "bgShow");
			pup.Tween(vsBlock.transform.parent, 0.2f, new TweenParms().Prop("localPosition", new Vector3(132f,410f,-1014f)).Ease(EaseType.EaseInQuart), "vsShow1");
			pup.Tween(vsBlock, 0.2f, new TweenParms().Prop("ClipRect", new Rect(0f, 0.015f, 1f, 0f)).Ease(EaseType.EaseInQuart), "vsShow2");
		}
	}

	void callUnteam(bool instant = false){
		if(instant){
			PuppetMaster.WaitToDo(()=>{UI.getPage("pressStartMode").show(false,false);},120);
		}else{
			UI.getPage("pressStartMode").show(false,false);
		}
		Master.caller.Call("endTeamSelect");
	}

	/// <summary>
	/// Tweens back to the local position captured in Awake.
	/// </summary>
	void comeback(){
		pup.Tween(transform, 0.1f, new TweenParms().Prop("localPosition",origPos).Ease(EaseType.EaseInQuad),"tap");
	}

	/// <summary>
	/// Wraps to the first mode, so with 3 modes and current at 2 the next is 0. With one mode or
	/// none, nothing happens and no feedback is set.
	/// </summary>
	internal void selectNext ()
	{
		if(availableModes.Count > 1){
			int last = current;
			if(++last>=availableModes.Count){
				last = 0;
			}
			changeMode(last);
			PhysicalButton.feedback = true;
		}
	}
}
