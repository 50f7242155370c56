/*
 * Drives the in-game leaderboard. Each tick a ranker ranks the teams, slides their avatars into
 * four slot positions read from its children, fills a timeline bar toward targetScore, and decides
 * when the match is near its end or finished. Awake caches child sprites and slot positions. start
 * resets per-match state and registers update under "updateIngameRankings", and clean unregisters
 * it. Every ranker shares the static gameFinished flag; once a win or playerDied sets it, update
 * stops running. Separate objects act as solo, team and bomb rankers, and decideWhichInstance
 * activates one of them and points instance at it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class GameRanker : MonoBehaviour {
	public static GameRanker instance;
    private float timelineHeight;
    private tk2dClippedSprite timeline;
    private tk2dClippedSprite timeline2;
    public static bool gameFinished;
    public int targetScore = 50;
    /// <summary>
    /// Counts down once per update, and while it stays this large the shake effect stays off. The
    /// near-death phase sets it to 0 so shaking begins; after that each shake resets it to a
    /// shorter interval the closer the leader is to the target.
    /// </summary>
    int cooldownFlash = 1000000;
	Flasher timelineFlasher;
	Flasher timelineFlasher2;
	Transform edge;
	protected Puppet pup;
	Vector3 origPlace;
    public bool nearDeath;
    public bool nearEnd;
    protected tk2dTextMesh pts;
    /// <summary>
    /// Counters for flashForaWhile: tim1 spaces the flashes and tim2 counts them.
    /// </summary>
    int tim1;
    int tim2;
    public static GameRanker teamInstance;
    public static GameRanker inst;
    public static bool begun;
    public static GameRanker bombInstance;
    /// <summary>
    /// Fraction of (targetScore - 500) at which the GameNearEnd event fires, drawn once per start
    /// between 0.45 and 0.7.
    /// </summary>
    private float gameNearEndRand;

	void Awake(){

		// An object whose name lacks "Team" is the solo ranker unless it carries a BombModeRanker.
		// A named one without "Bomb" is the team ranker, and only that one gets a second timeline.
		if(name.IndexOf("Team")==-1){
			if(!GetComponent<BombModeRanker>()){
				instance = inst = this;
			}
		}else{
			if(!name.Contains("Bomb")){
				teamInstance = this;
				timeline2 = transform.FindChild("leader/timeline2").GetComponent<tk2dClippedSprite>();
				timelineFlasher2 = timeline2.GetComponent<Flasher>();
			}
		}

        rankPos = new Vector3[4];
		pup = GetComponent<Puppet>();

		// Fills rankPos from ingameRanking4 down to ingameRanking1, so rankPos[0], the slot
		// displace uses for first place, holds ingameRanking1.
		int i = 5;
        while (i-- > 1)
        {
            rankPos[i - 1] = transform.FindChild("ingameRanking" + i).transform.localPosition;
		}

		// Only non-bomb rankers hold the timeline, points text and edge that update,
		// flashForaWhile and changeTimelineColor use.
		if(!GetComponent<BombModeRanker>()){
			timeline = transform.FindChild("leader/timeline").GetComponent<tk2dClippedSprite>();
			timelineFlasher = timeline.GetComponent<Flasher>();
			pts = transform.FindChild("leader/points").GetComponent<tk2dTextMesh>();
			edge = transform.FindChild("leader/edge");
		}

		// Home position that the first-place bump returns to.
		origPlace = transform.localPosition;
	}

    private void disappear() {
		NextCameoUnlockGauge.inst.GetComponent<Page>().show(false,false);
        gameObject.SetActive(false);
    }

	/// <summary>
	/// Binds a team to the slot named after its first player's number, and only the first time;
	/// later players of the same team reuse that avatar.
	/// </summary>
	public void receivePlayer(MainChar player){
		if(player.myTeam.myAvatar==null){
			player.myTeam.myAvatar = transform.FindChild("ingameRanking"+player.myTeam.players[0].player).GetComponent<GameRankerTeamAvatar>();
			player.myTeam.myAvatar.setMyTeam(player.myTeam);           
		}
	}

	void addPlayerToAvatar(GameObject avatar,int p){


	}

    /// <summary>
    /// Hides all four slots and then re-shows only the avatars of current teams, so unused slots
    /// stay hidden. In the explosive modes the target becomes 5 and update is unregistered right
    /// after being registered, which leaves only the single instant update at the end.
    /// </summary>
    public virtual void start() {
        begun = false;

        targetScore = FPI.sessionStats.numPointsToGet;

		if(!GetComponent<BombModeRanker>()){
			GameMaster.caller.Listen("destroyRemains", disappear);
		}

		PlayerStats.numGames ++;

        nearDeath = false;
        nearEnd = false;

        int i = 5;
		while (i-- > 1) {

            GameObject obj = transform.FindChild("ingameRanking" + i).gameObject;

            obj.SetActive(false);
		}

		i = PlayerManager.teams.Count;
        while (i-- > 0)
        {
			PlayerManager.teams[i].myAvatar.gameObject.SetActive(true);
			PlayerManager.teams[i].myAvatar.unkill();

			// In the explosive modes, each team's first player starts with as many points as the
			// team has tokens.
			if(FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat"){
				PlayerManager.teams[i].players[0].mChar.points = PlayerManager.teams[i].tokens.Count;
			}
		}

		PuppetMaster.SetUpdate(update,"updateIngameRankings");

		if(FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat"){
			targetScore = 5;
			PuppetMaster.SetUpdate(null,"updateIngameRankings");
		}

        gameNearEndRand = UnityEngine.Random.Range(0.45f,0.7f);

		// firstTeam survives from an earlier match, so the bar is recolored to it and the child
		// puppets are re-enabled.
		if(firstTeam!=null){
			changeTimelineColor(firstTeam);
			Puppet[] pups = GetComponentsInChildren<Puppet>();
			int n = pups.Length;
			while(n-- > 0) {
				pups[n].enabled = true;
			}
		}
		// An instant pass snaps every avatar into the slot of its rank with a near-zero tween,
		// provided the game is already in Play.
		update(true);
    }

	public void update(){ update(false); }

    /// <summary>
    /// teams comes back with the leader at index 0. The loop walks from last place to first,
    /// updating comeback stats, flashing avatars and moving each one to the slot of its rank.
    /// </summary>
    public virtual void update(bool instant)
    {
        int firstPlaceScore;
        bool firstTwo;
		if(gameFinished) return;
		if(GameMaster.gameState != ActiveState.Play) return;

        Team[] teams = PlayerManager.ScorePointsRanks(out firstTwo);

        firstPlaceScore = teams[0].ingamePoints;

        bool shake = false;
        float lv;
        // Example: with target 2000 and a leader at 1750, lv = (1750 - 1500) / 500 = 0.5 and the
        // next interval is 60 - 27 = 33 updates. At or past the target lv reaches 1 and the
        // interval drops to 5.
        if (cooldownFlash-- < 0){
            lv = (firstPlaceScore - (targetScore - 500f)) /500f;
            cooldownFlash = 60 - ((int)(lv * 55f));
            shake = true;
        }

		PlayerStats.totalTime ++;

        Team team;
        Vector3 pos;
        int i = 0;
		int k = teams.Length;

		float dst = targetScore-firstPlaceScore;

		while (k-- > 0){
			team = teams[k];

			// Applies only within the last 500 points. At target 2000 with the leader at 1750 (dst
			// 250, flatboost 250), a team 100 behind gets boost 10000, so comeback += (7000 +
			// 1875) * 0.001 - 4 = 4.875. The leader, and any team 0 or 1 behind, loses 2.5
			// instead, and a negative total is then scaled by 0.8 toward zero.
			if(dst<500 && dst>0){
				float boost = Mathf.Min(firstPlaceScore-team.ingamePoints,500);
				float flatboost = 500f - dst;
				if(boost>1){
					boost *= boost;
					team.playerStats.comeback += (boost*0.7f+flatboost*0.003f*boost*0.25f)*0.001f - 4;
				}else{
					team.playerStats.comeback -= flatboost*0.01f;
					if(team.playerStats.comeback<0f){
						team.playerStats.comeback *= 0.8f;
					}
				}
			}

            // Each team above (targetScore - 500) flashes grey-to-white by its own level, for 0.05
            // plus a share of the new interval. At lv 0.5 and interval 33 that is 0.05 + 0.55 *
            // 0.25 = 0.1875.
            if (shake) {
                lv = (team.ingamePoints - (targetScore - 500f)) / 500f;
                if (lv > 0f) {
                    Color c = new Color(0.2f + lv * 0.7f, 0.2f + lv * 0.7f, 0.2f + lv * 0.7f, 1f);
                    float lv2 = 0.05f + ((float)cooldownFlash) / 60f * lv * 0.5f;
                    team.myAvatar.GetComponent<Flasher>().flash(c, lv2);
                }
            }

			// Avatars move only when ScorePointsRanks sets firstTwo and the leader has more than
			// 10 points, or on an instant pass. A team other than firstTeam reaching index 0
			// triggers the first-place effect.
			if((firstTwo && firstPlaceScore > 10) || instant){
				displace(team.myAvatar.gameObject,k,instant);
                if (k == 0) {
                    if (team != firstTeam) {
                        firstPlaceChanged(team);
                    }
				}
			}

		}


		// The leader sprite takes the same grey level from the leader's score and tweens back to
		// black.
		if (shake) {
			lv = (firstPlaceScore - (targetScore - 500f)) /500f;
			if (lv > 0f) {
				Color c = new Color(0.2f + lv * 0.7f, 0.2f + lv * 0.7f, 0.2f + lv * 0.7f, 1f);
				float lv2 = 0.05f + ((float)cooldownFlash) / 60f * lv * 0.5f;
				tk2dSprite g = transform.FindChild("leader").GetComponent<tk2dSprite>();
				g.color = c;
				PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(g,lv2,new TweenParms().Prop("color",new Color(0,0,0,1)).Ease(EaseType.EaseInQuad),"flash2");
			}
		}


		i /= PlayerManager.teams.Count;
		// The bar shows the leader's progress capped at 1; for example, 750 of 1500 clips at x
		// 0.5. The team bar uses a top edge of 0.5.
		timeline.clipTopRight = new Vector2(((float)Mathf.Min(firstPlaceScore,targetScore))/targetScore, 1f);
        if (timeline2 != null) {
            timeline2.clipTopRight = new Vector2(((float)Mathf.Min(firstPlaceScore, targetScore)) / targetScore, 0.5f);
        }
        // The edge marker follows the visible right end of the clipped bar, 1.5 inward, and is
        // hidden while the leader has no points.
        pos = edge.position;	
		pos.x = timeline.renderer.bounds.max.x-1.5f;
		edge.position = pos;
        pts.text = UI.spacify(Mathf.Min(firstPlaceScore, targetScore));

        if (firstPlaceScore == 0) {
			edge.renderer.enabled = false;
		}else{
			if(!edge.renderer.enabled){
				edge.renderer.enabled = true;
			}
		}

		// Reaching the target ends the match once: gameFinished stops further updates, and
		// finishGame runs after a short wait.
		if(firstPlaceScore >= targetScore){
			gameFinished = true;
			PuppetMaster.WaitToDo(() => {
				GameMaster.helper.finishGame();
			},1);
		}else if(firstPlaceScore >= targetScore - 500 && !nearDeath && targetScore>500){
			nearDeath = true;
			float curTime = AudioController.GetCurrentMusic().audio.time/AudioController.GetCurrentMusic().audio.clip.length;
			AudioController.StopMusic();
			PuppetMaster.WaitToDo(() => {
				AudioController.Play("ending_chime");
			},1);
			PuppetMaster.WaitToDo(() => {
				AudioController.PlayMusic("gameplay FAST");
				AudioController.GetCurrentMusic().audio.time = curTime * AudioController.GetCurrentMusic().audio.clip.length;
			},110);
            tim1 = tim2 = 0;	
			cooldownFlash = 0;
			pup.SetUpdate(flashForaWhile,"flashForaWhile");
		}

		// Fires GameNearEnd once; with target 2000 and a factor of 0.5 it triggers when the leader
		// reaches 750.
		if(firstPlaceScore >= (targetScore - 500) * gameNearEndRand && !nearEnd){
			GameMaster.caller.Call("GameNearEnd");
			nearEnd = true;
		}

	}

    /// <summary>
    /// Flashes the bars in the current leader's color every fifth call, as tim1 counts 4 down to 0.
    /// It unregisters itself after the 22nd flash, when tim2 passes 20.
    /// </summary>
    private void flashForaWhile(){

        if (tim1-- <= 0) {
            tim1 = 4;

            bool b;
            Team team = PlayerManager.ScorePointsRanks(out b,false)[0];
			changeTimelineColor(team);
            timelineFlasher.flash(Color.white,0.04f);
			if(timelineFlasher2!=null){
				timelineFlasher2.flash(Color.white,0.04f);
			}
            if (tim2++ > 20) {
                pup.SetUpdate(null,"flashForaWhile");
            }
		}

    }

	/// <summary>
	/// The main bar takes the first player's color and the team bar takes the second player's,
	/// falling back to the first for one-player teams. Each flasher's defaultColor is kept equal to
	/// its sprite's color.
	/// </summary>
	private void changeTimelineColor(Team team){
		timeline.color = timelineFlasher.defaultColor = team.players[0].mChar.color;
		if(timelineFlasher2!=null){
			if(team.isTwo){
				timeline2.color = timelineFlasher2.defaultColor = team.players[1].mChar.color;
			}else{
				timeline2.color = timelineFlasher2.defaultColor = team.players[0].mChar.color;
			}
		}
	}
	Team firstTeam;
	/// <summary>
	/// Records the new leader, flashes both bars white, and bumps the whole ranker 30 units up;
	/// firstPlaceChanged2 then eases it back.
	/// </summary>
	protected virtual void firstPlaceChanged(Team team){

		changeTimelineColor(team);
		firstTeam = team;
		timelineFlasher.GetComponent<Puppet>().enabled = true;
		timelineFlasher.flash(Color.white,0.6f);
		if(timelineFlasher2!=null){
			timelineFlasher2.GetComponent<Puppet>().enabled = true;
			timelineFlasher2.flash(Color.white,0.6f);
		}

		PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(transform,0.1f,new TweenParms().Prop("localPosition",transform.localPosition+new Vector3(0,30,0)).Ease(EaseType.EaseOutQuad).OnComplete(firstPlaceChanged2),"bump");

	}

	/// <summary>
	/// Returns to origPlace rather than to the position before the bump, so overlapping bumps still
	/// end at the home position.
	/// </summary>
	void firstPlaceChanged2(){
		PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(transform,0.2f,new TweenParms().Prop("localPosition",origPlace).Ease(EaseType.EaseOutBack),"bump");
	}

	/// <summary>
	/// Mean comeback over all teams; with no teams the float division yields NaN.
	/// </summary>
	public float comebackAverage {
		
        get {
			int i = PlayerManager.teams.Count;
            float total = 0f;
            while (i-- > 0){
                total += PlayerManager.teams[i].playerStats.comeback;
			}
			return total / (float)PlayerManager.teams.Count;
        }
	}

	public float comebackAveraged;

	/// <summary>
	/// Activates exactly one of the three rankers for the current mode and points instance at it.
	/// teamInstance, bombInstance and inst must all be assigned before this runs.
	/// </summary>
	public static void decideWhichInstance(){
		if(FPI.sessionStats.currentMode == "Team Goat"){
			instance = teamInstance;
			bombInstance.gameObject.SetActive(false);
			inst.gameObject.SetActive(false);
			teamInstance.gameObject.SetActive(true);
		}else if(FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat"){
			instance = bombInstance;
			bombInstance.gameObject.SetActive(true);
			inst.gameObject.SetActive(false);
			teamInstance.gameObject.SetActive(false);
		}else{
			instance = inst;
			bombInstance.gameObject.SetActive(false);
			inst.gameObject.SetActive(true);
			teamInstance.gameObject.SetActive(false);
		}
	}
/*** bomb mode ******/
	private Vector3[] rankPos;

	/// <summary>
	/// Spreads the gap between the best team and this team over the number of matches to win, never
	/// below 0; for example, best 4, team 1 and 3 matches gives 1.
	/// </summary>
	public float getBombHandicap(Team team){
		int bombs;
		if(FPI.sessionStats.headHunter && FPI.sessionStats.currentMode != "Team Explosive Goat"){
			bombs = FPI.sessionStats.numMatchesToWinBombHeadHunt;
		}else{
			bombs = FPI.sessionStats.numMatchesToWinBomb;
		}
		float val = (PlayerManager.bestScoreTeam.ingamePoints - team.ingamePoints)/(float)bombs;
		return Mathf.Max(0,val);
	}
 	 
	/// <summary>
	/// Unregisters both update hooks and clears the shared gameFinished flag so the next match's
	/// update can run.
	/// </summary>
	public void clean(){
		pup.SetUpdate(null,"flashForaWhile");
		gameFinished = false;
		PuppetMaster.SetUpdate(null,"updateIngameRankings");
	}

	/// <summary>
	/// Moves an avatar to the slot of rank i, almost at once on instant passes and over 0.6
	/// otherwise. i must be below 4, the size of rankPos, and each avatar's tween id is built from
	/// its own name.
	/// </summary>
	protected void displace(GameObject gameObject, int i, bool instant){

		if(instant){
			if(i == 0){
				PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(gameObject.transform,0.01f,new TweenParms().Prop("localPosition",rankPos[i]).Ease(EaseType.EaseInOutQuart),"transit"+gameObject.name);
			}else{
				PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(gameObject.transform,0.01f,new TweenParms().Prop("localPosition",rankPos[i]).Ease(EaseType.EaseInOutQuart),"transit"+gameObject.name);
			}
		}else
		if(i == 0){
			PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(gameObject.transform,0.6f,new TweenParms().Prop("localPosition",rankPos[i]).Ease(EaseType.EaseInOutQuart),"transit"+gameObject.name);
		}else{
			PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(gameObject.transform,0.6f,new TweenParms().Prop("localPosition",rankPos[i]).Ease(EaseType.EaseInOutQuart),"transit"+gameObject.name);
		}
	}

	/// <summary>
	/// Marks the dead player on their team's avatar. When at most one team is still alive, the
	/// match ends and the update hook is removed.
	/// </summary>
	internal void playerDied(MainChar mainChar) {
		mainChar.myTeam.myAvatar.kill(mainChar.myInfo.color);
		bool killEnabled = false;
		killEnabled = PlayerManager.aliveTeams.Count<=1;
		if(killEnabled){
			gameFinished = true;
			PuppetMaster.SetUpdate(null,"updateIngameRankings");
			// Outside head-hunter play, or in Team Explosive Goat, the surviving team's first
			// player is queued for points if nobody is queued yet. This branch expects instance to
			// be a BombModeRanker and aliveTeams to hold one team.
			if(!FPI.sessionStats.headHunter ||  FPI.sessionStats.currentMode == "Team Explosive Goat"){
				if(((BombModeRanker)GameRanker.instance).pointsToDistribute.Count == 0){
					((BombModeRanker)GameRanker.instance).pointsToDistribute.Add(PlayerManager.aliveTeams[0].players[0].player);
				}
			}
			if(!MainChar.lastBomb){
				GameMaster.helper.finishGame();
			}
			
		}
	}

	/// <summary>
	/// Maps each avatar's object name to its local position; two avatars with the same name would
	/// make Add throw.
	/// </summary>
	internal Dictionary<string,Vector3> FindPositions() {
		Dictionary<string,Vector3> map = new Dictionary<string, Vector3>();
		int i = PlayerManager.teams.Count;
		while(i-->0){
			Transform pos = PlayerManager.teams[i].myAvatar.transform;
			map.Add(PlayerManager.teams[i].myAvatar.name,pos.localPosition);
		}
		return map;
	}

	internal void playerUndied(MainChar mainChar) {
	}
}
