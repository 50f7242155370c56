/*
 * Runs the menus and the flow around each match: splash and attract loops, character, mode and
 * level selection, settings pages, hold-B quitting, post-match debriefs, medal awards, unlock
 * pop-ups and the showdown rematch against the computer. One static FPI instance keeps per-flow
 * state. Static fields hold the shared session: sessionStats points at one of three SessionStats
 * objects (normal, random, demo) and is switched as flows change, so a setting written through it
 * affects only the active object. Most steps are chained through PuppetMaster.WaitToDo and
 * SetUpdate with string tags, which later steps use to cancel, pause or replace earlier ones. init
 * must run before begin, and begin leads through destroyStub to begin2. A team-mode debrief runs
 * showDebrief, onAllEntered, the tweens driving updateDebrief, Winner, canEndDebrief and then
 * endDebrief.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Steamworks;
//Here we put all the weirdness that doesn't have an official MasterClass for place holder
public class FPI {
    /// <summary>
    /// Steam call result whose callback, onLoadedLeaderboard, uploads the stored best score. It is
    /// created in begin and used by showDebriefCollector whenever a Target Challenge run beats the
    /// saved best.
    /// </summary>
    private CallResult<Steamworks.LeaderboardFindResult_t> leaderboardResult;
    /// <summary>
    /// Created when the type loads. Static helpers such as canEndDebrief and finishMedals reach
    /// instance state and the interface puppet through it.
    /// </summary>
    public static FPI instance = new FPI();
	/// <summary>
	/// True while a debrief is still animating. endDebrief, finishBombDebrief and closeVersusScreen
	/// do nothing while it is set. showDebrief and showDebriefCollector set it; canEndDebrief,
	/// FinalScore and resetAll clear it.
	/// </summary>
	public bool debriefing = false;
	/// <summary>
	/// Score currently shown in a debrief. HOTween drives it by the property name "currentShown" in
	/// onAllEntered2 and igniteRocket2, so it must stay an accessible member with exactly this
	/// name.
	/// </summary>
	public int currentShown = 0;
	/// <summary>
	/// Ascending y positions for the Target Challenge debrief column. Entry 0 is the resting height
	/// that onAllEnteredCollector tweens to, and entry k+1 is the height matching medal threshold k
	/// of the level. Both onAllEnteredCollector2 and updateDebriefCollector interpolate scores
	/// between these entries.
	/// </summary>
	float[] medalHeights = {-900, -673, -534, -393, 11};
    /// <summary>
    /// Set to true only by fuckoff, when LB, RB, A and X are all held in one update.
    /// gotoMainScreenT and GotoCharSelectFromLevel set it back to false.
    /// </summary>
    public static bool unlockLocked = false;
    /// <summary>
    /// Feeds getAIDiffShowdown. An AI showdown win adds 1. A player win halves it and subtracts 5,
    /// with a floor of -2. The start value of 8 falls in the "below 10" bracket.
    /// </summary>
    public static int computerWonLevel = 8;
    /// <summary>
    /// Added to the difficulty formulas in getAIDiffShowdown. showWonShowdown and showLostShowdown
    /// reset both counters to 0 after every showdown result.
    /// </summary>
    public static int currShowdownVictory = 0;
    public static int currShowdownDefeat = 0;
    /// <summary>
    /// Queue of unlocks still to show, each stored as "kind_name", for example "level_gigageysers".
    /// unlock appends entries, and showUnlocksMaybe removes and displays the front one on each
    /// call.
    /// </summary>
    public static List<string> unlockShow = new List<string>();
    /// <summary>
    /// Each entry holds a system name, a display name, four ascending Target Challenge score
    /// thresholds, an unlock key and a default saved state. An empty key means the level is always
    /// playable; any other key must be in unlockKeys (see BeginGameFromMainScreen). The fourth
    /// threshold is the one that launches the rocket in the Collector debrief.
    /// </summary>
    public static LevelInfo[] levels = {
		new LevelInfo("random", "Random", new int[] { 1000, 2000, 3000 , 4000 },string.Empty,0),
		new LevelInfo("level_01_toto", "Toto Temple", new int[] { 4500, 12000, 19000, 25000 },string.Empty,0),
		new LevelInfo("level_02_tigertrap", "Tiger Trap Tantrum", new int[] { 4500, 11000, 16000 , 22000 },string.Empty,0),
		new LevelInfo("level_03_mine", "Mini Miney Moles", new int[] { 4000, 10000, 16000 , 20000 },string.Empty,0),
		new LevelInfo("level_04_jungle", "Canopy Contraptions", new int[] { 4500, 11000, 17000, 25000 },string.Empty,0),
        new LevelInfo("level_05_underwater", "Bubble Babble", new int[] { 4000, 9000, 14000, 18000 },string.Empty,0),
		new LevelInfo("level_06_volcano", "Giga Geysers", new int[] { 4500, 12000, 20000, 26000 },"gigageysers",0),
		new LevelInfo("level_13_BreedingNest", "Rabid Bats", new int[] { 4500, 12000, 20000, 26000 },"rabidbats",0),
		new LevelInfo("level_10_teleport", "Goat Gate Galore", new int[] { 4500, 11000, 19000 , 24000 },"goatgategalore",0)
    };
    /// <summary>
    /// Rebuilt by updateShownLevels in the same order as levels.
    /// </summary>
    public static string[] levelsShown;
	/// <summary>
	/// Set by the navigation methods: 1 for the main and character screen, 2 for mode select, 3 for
	/// level select.
	/// </summary>
	public static int screenGoingTo = 0;
	/// <summary>
	/// calculateMedals adds one entry (0, 1, 2, ...) per awarded medal. showMedalsForReal uses only
	/// its Count to time finishMedals.
	/// </summary>
	public static List<int> randOrder = new List<int>();
	/// <summary>
	/// True when the match just scored ends the series. endDebrief and finishBombDebrief then go to
	/// endOnWinner instead of replaying or returning to level select.
	/// </summary>
	public static bool last;
    /// <summary>
    /// The active session, always one of the three objects below once init has run. mysteryMatch
    /// switches it to random, onShowLevelSelect to demo or normal, and closeDebrief, endOnWinner
    /// and quitTrailerImmediate switch it back to normal.
    /// </summary>
    public static SessionStats sessionStats;
    public static SessionStats randomSessionStats;
    public static SessionStats normalSessionStats;
    static SessionStats demoSessionStats;
	public static Shaker shaker;
	/// <summary>
	/// Transform of the parallax page. moveParallax and goBackToSplashInstant move it along x: 0
	/// for the splash, -2000 for the main screen, -4000 for mode select and -6000 for level select.
	/// </summary>
	Transform mainInterface;
	public static LevelInfo currentInfo;
    public static CameoInfo currentCameo;
	/// <summary>
	/// Indexed by team position, with up to two medal names per team, filled by calculateMedals.
	/// </summary>
	public List<string>[] medalsToPlayers;
	public List<int> ranks;
	/// <summary>
	/// Holds the last value returned by GetCarryDefinition.
	/// </summary>
	public static string carryDefinition;
	public static bool cameoRandom = false;
	/// <summary>
	/// Latches when OuyaKeys.useKeyboard becomes true. resetNoKeyboard clears it again after a
	/// delay once keyboard input stops being flagged.
	/// </summary>
	private bool usesKeyboard;
	/// <summary>
	/// Pitch of the debrief tick sound. It starts at 0.74 and each tick adds 0.015, so the counting
	/// sound rises as the score climbs.
	/// </summary>
	float pitch = 1.0f;
	/// <summary>
	/// Countdown between debrief tick sounds, decremented once per update callback.
	/// </summary>
	int loopTime;
    int numPlayersToBegin = 1;
    public static RewardStar star;
    bool instantTransition;
    GameObject introShine;
    /// <summary>
    /// Set once beginReal has run, so that confirming the camera adjustment later from settings
    /// does not start the splash flow a second time.
    /// </summary>
    bool began = false;
	/// <summary>
	/// Cleared whenever the player leaves level select. The first entry from mode select then moves
	/// the carousel to index 1 exactly once.
	/// </summary>
	bool alreadyLevel = false;
    bool noMovieHere = false;
    int movNum;
    /// <summary>
    /// Set when a Target Challenge score beats the saved best. checkIfHiScore shows the high-score
    /// pop once and clears the flag.
    /// </summary>
    bool newHiScore;
    bool highScoreDebrief;
    /// <summary>
    /// One dictionary per team position (four in total), mapping each medal name to its score,
    /// built by compileMedalPoints and adjusted afterwards.
    /// </summary>
    public Dictionary<string, int>[] medalPoints;
    /// <summary>
    /// Set by addPlayer and removePlayer. gotoModeSelectFromCharScreen then wipes teams and starts
    /// a new session once, and clears the flag.
    /// </summary>
    bool newGame = false;
    /// <summary>
    /// Counter for holding B. isitPressingB fills the meter to bTime/80 and quits at 80.
    /// </summary>
    float bTime;
	Language lastLanguage;
    /// <summary>
    /// Highest team score, capped at the points target in team debriefs, or the single team's score
    /// in Target Challenge.
    /// </summary>
    int bestScore;
    /// <summary>
    /// 75% of the lowest team score. It is the bottom of the height scale in onAllEntered2.
    /// </summary>
    int worstScore;
    public static bool firstTimeGoat;
    public static bool isThereAFloatingGoat;
    bool random;
    /// <summary>
    /// Highest medal index already reached in the Collector debrief, from -1 for none to 3. It
    /// starts from the saved best, so medals earned in earlier runs are not announced again.
    /// </summary>
    int lastStep;
    /// <summary>
    /// Score thresholds of the current level, copied from currentInfo.medalScores.
    /// </summary>
    int[] medalChart;
    tk2dSprite debriefToken;
    /// <summary>
    /// Target y of the Collector column, also used to cap the top of the interpolation in
    /// updateDebriefCollector.
    /// </summary>
    float heightVal;
    /// <summary>
    /// Saved best score of the level, read before any new best is stored.
    /// </summary>
    int hiScr;
    /// <summary>
    /// Number of consecutive checkY calls with Y held on the main interface.
    /// </summary>
    int timeY;
    public static bool showVersus;
    public static bool showBigWinner;
    /// <summary>
    /// Number of bad medals given out in the last calculateMedals run. The "niceGame" mission is
    /// tested against it.
    /// </summary>
    static int numBadMedals;
    public Puppet interfacePuppetMaster;
    bool showingBackgroundColor;
    /// <summary>
    /// True while the medal sequence is on screen. endDebrief and resetAll call finishMedals when
    /// it is set.
    /// </summary>
    public static bool inMedal;
	/// <summary>
	/// Creates the three session objects and makes normal the active one. Every other method reads
	/// sessionStats, so this must run first.
	/// </summary>
	public void init(){
		normalSessionStats = sessionStats = new SessionStats();
		randomSessionStats = new SessionStats();
		demoSessionStats = new SessionStats();
	}
	/// <summary>
	/// Connects UI references, blocks input and, after a delay of 4 in Generic state, transits to
	/// destroyStub, which schedules begin2.
	/// </summary>
	public void begin()
    {
		UI.getItem("whiteFlash").gameObject.SetActive (false);
		shaker = GameObject.Find("UI Cam Shaker").GetComponent<Shaker>();
		interfacePuppetMaster = PuppetMaster.getStaticPuppet(ActiveState.Interface);
		UI.getPage ("MainInterfaceParallax").show (false);
		mainInterface = UI.getPage ("MainInterfaceParallax").transform;
		introShine = UI.getItem("IntroDeluxeShine");
        introShine.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = deactivateShine;
        introShine.SetActive(false);
        // Input stays blocked until the camera adjustment page or splashInstant2 frees it.
        ControllerPage.inputBlocked = true;
        leaderboardResult = new CallResult<LeaderboardFindResult_t>(onLoadedLeaderboard);
        UI.getItem("blackOutside").transform.position = new Vector3();
        // Runs in the Generic state so the chain continues while the game state is still being set
        // up.
        PuppetMaster.WaitToDo(delegate { UI.transitTo(destroyStub); }, 4, ActiveState.Generic);

        // Two teams of two transforms each, read as TeamSelecter.teams.
        TeamSelecter.teams = new Transform[][] { new Transform[] { UI.getItem("team1-1").transform, UI.getItem("team1-2").transform }, new Transform[] { UI.getItem("team2-1").transform, UI.getItem("team2-2").transform } };
        // "FPI" makes setAllParticlesColor apply the default colour instead of a level colour.
        setAllParticlesColor("FPI");
	}

    void returnInterface()
    {
        GameMaster.gameState = ActiveState.Interface;
    }

    /// <summary>
    /// Opens the buy page with a lock of 600. descendCountdown lowers the count on every update,
    /// and a WaitToDo of the same length acts as a backup. Whichever reaches zero first calls
    /// finishCountdown, which cancels the other through the "countdown" tag. onCloseBuyMaybe
    /// refuses to close the page until the count reaches zero.
    /// </summary>
    internal static void pleaseBuyGameFromFinalDebrief()
    {
        onCloseAskBuyGame = continueDebrief;
        FPI.countdown = 600;
        PuppetMaster.getStaticPuppet(ActiveState.Generic).SetUpdate(descendCountdown, "countdown");

        PuppetMaster.WaitToDo(finishCountdown, FPI.countdown, "countdown");

        UI.getPage("buyLevel").show(false);

    }
    static void descendCountdown()
    {
        // Post-decrement compares the old value. A count of 0 therefore fires and leaves -1, which
        // finishCountdown then sets back to 0.
        if (FPI.countdown-- <= 0)
        {
            finishCountdown();
        }
    }

    static void finishCountdown()
    {
        FPI.countdown = 0;
        PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("countdown");
        PuppetMaster.getStaticPuppet(ActiveState.Generic).SetUpdate(null, "countdown");
        Master.caller.Call("endCountdown");

    }
    /// <summary>
    /// Runs when the buy page closes. If the game is still not unlocked, the debrief is forced to
    /// end at once. Otherwise the player is only allowed to end it.
    /// </summary>
    static void continueDebrief()
    {
        if (!Master.stats.progressionStats.unlockedGame)
        {
            FPI.instance.debriefing = false;
            FPI.instance.endDebrief(null);
        }
        else
        {
            canEndDebrief();
        }
    }

    /// <summary>
    /// Remaining lock count of the buy page. Zero or less means it can be closed.
    /// </summary>
    public static int countdown;
  
    public static Action onCloseAskBuyGame;
    public static Action onCloseAskBuyGameOnBought;

    /// <summary>
    /// Works only once the countdown has expired and a close action is registered. It hides the dim
    /// page and this page before calling the action.
    /// </summary>
    public void onCloseBuyMaybe(UI bt)
    {
        if (FPI.countdown <= 0 && onCloseAskBuyGame != null)
        {
            UI.getPage("DarkBG2").hide(false);
            ((UI)bt).GetComponent<Page>().hide(false);
            onCloseAskBuyGame();
        }
    }

    /// <summary>
    /// Same as onCloseBuyMaybe but for the bought action, with no countdown check.
    /// </summary>
    public void onCloseBought(UI bt)
    {
        if(onCloseAskBuyGameOnBought != null){
            UI.getPage("DarkBG2").hide(false);
            ((UI)bt).GetComponent<Page>().hide(false);
            onCloseAskBuyGameOnBought();
        }
    }
	/// <summary>
	/// Opens settings after Y has been held through 61 consecutive checks (timeY++ compares the old
	/// value, so it fires on the 62nd) while the main interface is shown. Releasing Y resets the
	/// count.
	/// </summary>
	void checkY(){
		if(UI.getPage("MainInterfaceParallax").shown)
        {
			if(MultiPlayerInterface.GetButtonStatic(ControllerButton.y)){
				if(timeY++>60){
					showSettings();
					timeY = 0;
				}
			}else{
				timeY = 0;
			}
		}
	}
    /// <summary>
    /// A non-zero time schedules a follow-up rumbleAll(0, 0, 0) after that delay. A call with time
    /// 0 returns immediately, so the chain stops there.
    /// </summary>
    public void rumbleAll(int bigMotor,int smallMotor,int time)
    {
        if (time == 0)
            return;
        PuppetMaster.WaitToDo(delegate { rumbleAll(0, 0, 0); }, time);
    }
	/// <summary>
	/// Signals "destroyStub" to listeners, then waits 10 in Interface state before begin2.
	/// </summary>
	private void destroyStub(){
		Master.caller.Call("destroyStub");
		PuppetMaster.WaitToDo (begin2, 10, ActiveState.Interface);
	}

	/// <summary>
	/// Passes the cameo list page as the button argument. That makes both settings closers keep
	/// DarkBG2 and leave the game state alone, and the state is then set to InterfaceAlternative
	/// here.
	/// </summary>
	public void showCameos(UI bt = null){
		UI.getPage ("sc_cameoList").show (false);
        closeClassicSettings(UI.getPage("sc_cameoList"));
        closeExplosSettings(UI.getPage("sc_cameoList"));
        UI.getPage("DarkBG2").show(true);
        GameMaster.gameState = ActiveState.InterfaceAlternative;
	}
	/// <summary>
	/// Restores the Interface state and the press-start prompts that were hidden while the cameo
	/// list was open.
	/// </summary>
	public void hideCameos(UI bt = null){
		UI.getPage ("sc_cameoList").hide (false);
        UI.getPage("DarkBG2").hide(false);
       GameMaster.gameState = ActiveState.Interface;
        Master.caller.Call("changeBalloon");

       showPressStartGroup();
       UI.getPage("pressToSettings").show(false);
    }

    /// <summary>
    /// Hides the PC code-entry page and its dim page right after the unlock attempt.
    /// </summary>
    public void tryCameosCodePC(UI bt=null)
    {
        CameoCode.inst.tryToUnlockCameo();
        UI.getPage("DarkBG5").hide(false);
        UI.getPage("sc_enterCodePC").hide(false);
    }
	/// <summary>
	/// First real setup after the stub is gone. It seeds the Goat and Random cameos, applies the
	/// saved sound balance and AI difficulty, and picks the camera-adjust or splash path. It then
	/// sets the language, hooks the timeline shake events, merges the level list into the save, and
	/// registers achievements.
	/// </summary>
	void begin2(){
		CameoCollection cc = new CameoCollection();
		currentCameo = CameoCollection.inst.findCameo("Goat");
		CameoCollection.inst.unlockCameo("Goat","start");
		CameoCollection.inst.unlockCameo("Random", "start");
		UI.getPage("sc_cameoList").GetComponent<CameoList> ().feed ();
        // The settings page is activated just long enough for the sound slider under it to be read
        // and applied, then turned off again.
        UI.getPage("sc_settings").gameObject.SetActive(true);
        UI.getItem("sound").GetComponent<Slider>().changeValue(Master.stats.settingsStats.SoundBalance, true);
        sessionStats.aiDifficulty = Master.stats.settingsStats.aiDiff;// setting actual aiDifficulty in game to settings value.
        setSound(UI.getItem("sound").GetComponent<Slider>());
        UI.getPage("sc_settings").gameObject.SetActive(false);
        // On the first run the screen has not been calibrated. The adjustment page takes input and
        // endAdjustment calls beginReal when confirmed.
        if (!Master.stats.progressionStats.setScreen)
        {
            began = false;
            ControllerPage.inputBlocked = false;
            beginCamAdjustment();
        }
        else
        {
            shaker.GetComponentInChildren<AdjustmentCamera>().zoom(Master.stats.settingsStats.camAdj);
            resetAttract(false);
            beginReal();
        }
        // With no saved language, only a system language of "french" picks French and every other
        // language falls back to English. reverseSelectLanguage changes Translator.language only,
        // not the saved setting.
        if (Master.stats.settingsStats.language == Language.undefined)
        {
            string roughLanguage = Application.systemLanguage.ToString().ToLower();
            if (roughLanguage == "french")
            {
                reverseSelectLanguage("french");
            }
            else
            {
                reverseSelectLanguage("english");
            }
        }
        else
        {
            reverseSelectLanguage(Master.stats.settingsStats.language.ToString());
        }
        PuppetMaster.WaitToDo(delegate()
        {
            AudioController.PlayMusic("menu"); 
        }, 100);
        // Each timeline fires "CamShake" at its own moment. The intro shake also rumbles
        // controllers.
        UI.getItem("pop_Winner").GetComponent<Timeline>().caller.Listen("CamShake", shockCam2);
        UI.getItem("pop_finish").GetComponent<Timeline>().caller.Listen("CamShake", shockCam);
        UI.getItem("sc_splash").transform.FindChild("pop_introToto").GetComponent<Timeline>().caller.Listen("CamShake", shockCam3);

        // Adds to the save any table level whose systemName is missing, using the level's default
        // state. Saved entries are kept as they are. Because the table is walked backwards,
        // missing levels are appended in reverse table order. For example, a save holding only
        // toto and mine gains the other seven entries, starting from teleport.
        List<LevelStats> levelAdds = new List<LevelStats>(Master.stats.progressionStats.levels);
         int levelsNum = FPI.levels.Length;
         while (levelsNum-- > 0)
         {
             string name2 = FPI.levels[levelsNum].systemName;
             int iter = Master.stats.progressionStats.levels.Length;
             bool same = false;
             while (iter-- > 0)
             {
                 string roughName = Master.stats.progressionStats.levels[iter].systemName;
                 if (roughName == name2)
                 {
                     same = true;
                     break;
                 }

             }
             if (!same)
             {
                 LevelStats n = new LevelStats().Set(name2, FPI.levels[levelsNum].defaultState);
                 levelAdds.Add(n);
             }
         }
        // The merged array replaces the saved one before achievements are registered, so unlocks
        // granted from then on see every level.
        Master.stats.progressionStats.levels = levelAdds.ToArray();
        setAchievements();
        // Stamps the save with the running version after the merge.
        Master.stats.progressionStats.version = Master.version;
        Application.backgroundLoadingPriority = ThreadPriority.Low;
	}
    /// <summary>
    /// Each AchievementVO takes a title, a description, a mission key, an icon and a target count.
    /// Some keys are shared: "fullToken" completes at 1 and at 8, and "platinum" at 1 and at 8. The
    /// titles are linked to indices 0 to 9 before missions start, and the listeners are added after
    /// startMissions.
    /// </summary>
    void setAchievements()
    {
        new AchievementVO("DEFENSIVE STANCE", "Repel oppponents 30 times with your shield", "shieldPop", "boss", 50);
        new AchievementVO("TARGET INITIATE", "Obtain 10 token parts in Target Challenge", "tokenPartGained", "bomb", 10);
        new AchievementVO("MY FIRST TOKEN", "Complete a token in Target Challenge ", "fullToken", "mission_flag", 1);
        new AchievementVO("TARGET CHALLENGE COMPLETE", "Complete all tokens in Target Challenge", "fullToken", "faster_speed_light2", 8);
        new AchievementVO("COUNTDOWN TO STARDOM", "Reach the stars!", "platinum", "faster_speed_light", 1);

        new AchievementVO("STELLAR PERFORMANCE!", "Reach the stars in every temple!", "platinum", "faster_speed_light", 8);
        // Marked lower-is-better, so the value tested in showMedalsForReal (the count of bad
        // medals) must stay at or below 2.
        new AchievementVO("NICE GAME!", "Be 4 human players in a tournament and obtain no more than 2 purple medals in a game", "niceGame", "faster_speed_light", 2).lowerIsBetter=true;


        new AchievementVO("WARMED UP", "Play one game in each game type", "playAll", "faster_speed_light", 4);

        new AchievementVO("MEDALLIST", "Receive each possible classic mode award", "medal", "faster_speed_light", 25);

        new AchievementVO("ALOHOMORA", "Receive each possible classic mode award", "unlockCameo", "faster_speed_light", 1);

        GameCenterShell.linkAchievement("TARGET INITIATE", 0);    // The first achievement.
        GameCenterShell.linkAchievement("MY FIRST TOKEN", 1);    // The second achievement.
        GameCenterShell.linkAchievement("TARGET CHALLENGE COMPLETE", 2);
        GameCenterShell.linkAchievement("COUNTDOWN TO STARDOM", 3);
        GameCenterShell.linkAchievement("STELLAR PERFORMANCE!", 4);
        GameCenterShell.linkAchievement("WARMED UP", 5);
        GameCenterShell.linkAchievement("DEFENSIVE STANCE", 6);
        GameCenterShell.linkAchievement("NICE GAME!", 7);
        GameCenterShell.linkAchievement("MEDALLIST", 8);
        GameCenterShell.linkAchievement("ALOHOMORA", 9);
        MissionMaster.startStatic();
        MissionMaster.startMissions();

        MissionMaster.caller.Listen("accomplishedAchievement", onAchievementAccomplished);
        MissionMaster.caller.Listen("updateAchievement", onUpdateAchievement);
        GameCenterShell.BeginGameCenter(true);
    }
    /// <summary>
    /// Forwards mission progress to GameCenterShell, except while Master.early is set.
    /// </summary>
    void onUpdateAchievement(string p)
    {
        if (Master.early)
        {
            return;
        }
        MissionVO v = MissionMaster.getAchievement(p);
        GameCenterShell.achievementProgress(p, v.advancement);

    }
    /// <summary>
    /// Reports the achievement and queues its reward through unlock, except while Master.early is
    /// set.
    /// </summary>
    void onAchievementAccomplished(string p)
    {
        if (Master.early)
        {
            return;
        }

        Debug.Log("accomplish " + p);

        GameCenterShell.achievementComplete(p);
        unlock(p);
    }

    /// <summary>
    /// Shakes both the UI camera and the gameplay camera. The other two variants shake only the UI
    /// camera.
    /// </summary>
    void shockCam()
    {
        shaker.shock(20, 5, 5, 8, 0.5f);
        GameMaster.camShaker.shock(20, 5, 5, 8, 0.5f);
    }
    void shockCam2()
    {
        shaker.shock(20, 4, 4, 8, 0.5f);
    }
    void shockCam3()
    {
        shaker.shock(20, 4, 4, 8, 0.5f);
        rumbleAll(500, 300, 15);
    }
    /// <summary>
    /// Instant return to the splash: debrief wall and pop-ups are hidden at once, the parallax
    /// snaps to x 0, and splashInstant2 follows after 1.
    /// </summary>
    public void goBackToSplashInstant(UI bt = null)
    {
        UI.getPage("sc_debriefWall").hide(true);
        UI.getPage("MainInterfaceParallax").show(false);
        mainInterface.position = new Vector3(0, 0, 0);
        UI.getPage("pressStartSplash").hide(true);
        UI.getPage("pop_introToto").hide(true);
        
		PuppetMaster.WaitToDo(splashInstant2, 1);
		ControllerPage.inputBlocked = true;
    }
    
    /// <summary>
    /// Animated version: the parallax slides to 0 and splashInstant2 waits 80 so the slide can play
    /// first.
    /// </summary>
    public void goBackToSplash(UI bt = null)
    {
        UI.getPage("MainInterfaceParallax").show(false);
        AudioController.Play("UI_Click_Return");
        moveParallax(0);
        UI.getPage("pressStartSplash").hide(true);
        UI.getPage("pop_introToto").hide(true);
        PuppetMaster.WaitToDo(splashInstant2, 80);
        ControllerPage.inputBlocked = true;
    }
    /// <summary>
    /// Shows the splash and logo. Input opens after 110 plus the 10 inside beginCanControl, both
    /// under "unblockInput", so any navigation that cancels that tag keeps input blocked. The
    /// press-to-settings prompt is skipped in demo mode.
    /// </summary>
    void splashInstant2()
    {
        GameMaster.gameState = ActiveState.Interface;
        PuppetMaster.WaitToDo(beginCanControl,110,"unblockInput");
        PuppetMaster.WaitToDo(delegate
        {
            UI.getPage("pressStartSplash").show(false);
            if (!sessionStats.demoMode)
            {
                UI.getPage("pressToSettings").show(false);
            }
        }, 110);
        UI.getPage("sc_splash").show(false);
        UI.getPage("pop_introToto").show(false);
        PuppetMaster.WaitToDo(delegate
        {
            AudioController.Play("ui_logo_entire_001");
        }, 8);
        instantTransition = false;
    }
    /// <summary>
    /// Called once per boot. It marks the flow as begun, hooks the logo shine event and installs
    /// checkIfAction as the per-update input watcher before showing the splash.
    /// </summary>
    private void beginReal()
    {
        updateShowTutoButton();
        began = true;
        UI.getPage("pop_introToto").GetComponent<Timeline>().caller.Listen("shine", onLogoShine);
        PuppetMaster.SetUpdate(checkIfAction, "checkIfAction");
		splashInstant2();
        noMovieHere = true;
    }

    public void beginKeyBind(UI bt = null) {
        
    }

    /// <summary>
    /// Flips the saved tutorial flag and refreshes its checkbox renderer.
    /// </summary>
    public void toggleShowRules(UI bt = null) {
        Master.stats.settingsStats.showTuto = !Master.stats.settingsStats.showTuto;
        updateShowTutoButton();
        AudioController.Play("Jump");
    }


    /// <summary>
    /// Flips head-hunter on the active session and refreshes which match-count setting is shown.
    /// </summary>
    public void toggleGameModeHeadHunter(UI bt = null)
    {
        sessionStats.headHunter = !sessionStats.headHunter;
        AudioController.Play("Jump");
        updateHeadHunterButton();
    }
    /// <summary>
    /// Enables the explosive settings page for a moment so its children can be changed, then
    /// restores its active state. The head-hunter match container is shown only when head-hunter is
    /// on and the mode is not team explosive. Otherwise the normal container is shown. Each
    /// container's available flag follows its visibility, so selection skips the hidden one.
    /// </summary>
    void updateHeadHunterButton()
    {
        bool wasActive = UI.getPage("sc_settings_explosiveGame").gameObject.activeSelf;
        UI.getPage("sc_settings_explosiveGame").gameObject.SetActive(true);

        UI.getItem("bt_gameModeExplosive").renderer.enabled = sessionStats.headHunter;
        if (sessionStats.headHunter && sessionStats.currentMode != "Team Explosive Goat")
        {
            UI.getItem("matchesExplosiveHeadHunt_container").gameObject.SetActive(true);
            UI.getItem("matchesExplosiveHeadHunt_container").GetComponent<SettingsItem>().available = true;
            UI.getItem("matchesExplosive_container").GetComponent<SettingsItem>().available = false;
            UI.getItem("matchesExplosive_container").gameObject.SetActive(false);
        }
        else
        {
            UI.getItem("matchesExplosiveHeadHunt_container").GetComponent<SettingsItem>().available = false;
            UI.getItem("matchesExplosiveHeadHunt_container").gameObject.SetActive(false);
            UI.getItem("matchesExplosive_container").gameObject.SetActive(true);
            UI.getItem("matchesExplosive_container").GetComponent<SettingsItem>().available = true;

        }
        if (!wasActive)
        {
            UI.getPage("sc_settings_explosiveGame").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same temporary-activation pattern as updateHeadHunterButton, applied to the tutorial
    /// checkbox.
    /// </summary>
    void updateShowTutoButton()
    {
         bool wasActive = UI.getPage("sc_settings").gameObject.activeSelf;
         UI.getPage("sc_settings").gameObject.SetActive(true);

        UI.getItem("bt_showTuto").renderer.enabled = Master.stats.settingsStats.showTuto;

        if (!wasActive)
        {
            UI.getPage("sc_settings").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts attract mode from the idle timer.
    /// </summary>
    void attractModeEngage()
    {
        // && binds tighter than ||, so this returns when level select is shown, when the goat
        // overlay is shown, or when a session has begun outside event mode.
        if (UI.getPage("sc_levelSelect").shown || UI.getPage("goatoverlay").shown || sessionStats.began && !Master.eventMode)
        {
            return;
        }
        // A running match is ended and the bomb debriefer is hidden before the attract match
        // replaces it.
        if (GameMaster.helper != null)
        {
            GameMaster.endGameplay(true);
            ((BombModeDebriefer)BombModeDebriefer.instance).gameObject.SetActive(false);
        }
        // resetAll cancels waits on both puppets, so the attract game is scheduled only after it.
        resetAll();
        PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("finishDashUpBegin");
        PuppetMaster.WaitToDo(startAttractGame, 2);

    }
    /// <summary>
    /// Turns every player slot into an AI using its colour as the player number, then plays a
    /// random match.
    /// </summary>
    void startAttractGame()
    {
        // The flag is set again after each step because closeDebrief can switch sessionStats back
        // to normal and mysteryMatch switches it to the random session. Each object in turn must
        // carry attractMode for checkIfAction and resetAttract to see it.
        sessionStats.attractMode = true;
        closeDebrief();
        resetPlayers();
        sessionStats.attractMode = true;
        int q = PlayerManager.playerInfos.Count;
        while (q-- > 0)
        {
            PlayerManager.playerInfos[q].isAI = true;
            PlayerManager.playerInfos[q].player = PlayerManager.playerInfos[q].color;
        }
        sessionStats.attractMode = true;
        mysteryMatch();
        sessionStats.attractMode = true;
        // The idle timer is cancelled while the attract match runs. quitTrailerImmediate arms it
        // again.
        PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("quitAuto");
        UI.getPage("attract").show(false);
    }
    /// <summary>
    /// Sets up a fixed two-AI Explosive Goat match: one player per team, 3000 points, one match to
    /// win, powerup frequency 2, on a random level.
    /// </summary>
    void controlledMatchStart()
    {
        PlayerManager.wipeAll();
        int q = 2;
        while (q-- > 0)
        {
            PlayerManager.playerInfos[q].isAI = true;
            PlayerManager.playerInfos[q].player = PlayerManager.playerInfos[q].color;
        }
        sessionStats.newSession(false);
        PlayerManager.wipeTeams();
        List<PlayerInfo> ps = new List<PlayerInfo>(PlayerManager.PlayingPlayers);
        int ip = ps.Count;
        while (ip-- > 0)
        {
            Team t = new Team();
            t.addPlayer(ps[ip]);
        }

        sessionStats.currentMode = "Explosive Goat";
        sessionStats.numPointsToGet = 3000;
        sessionStats.numMatchesToWin = 1;
        sessionStats.powerupFrequency = 2;
        sessionStats.headHunter = false;
        sessionStats.numMatchesToWin = sessionStats.numMatchesToWinBomb = 1;
        RandomLevel();
        beginGameplay(null);

    }
    /// <summary>
    /// Builds a random match on the random session and starts it.
    /// </summary>
    void mysteryMatch()
    {
        sessionStats = randomSessionStats;
        sessionStats.began = true;
        sessionStats.newSession(false);
        sessionStats.isRandom = true;
        sessionStats.demoMode = false;
        PlayerManager.wipeTeams();
        List<PlayerInfo> ps = new List<PlayerInfo>(PlayerManager.PlayingPlayers);
        string[] modes;
        // With more than three players the mode list has 8 entries: Goat Chase 4/8, Explosive Goat
        // 2/8, Team Goat 1/8, Team Explosive Goat 1/8. With fewer players it is Goat Chase 2/3 and
        // Explosive Goat 1/3, so team modes only come up when at least four players are present.
        if (ps.Count > 3)
        {
            modes = new string[] { "Goat Chase", "Goat Chase", "Goat Chase", "Goat Chase", "Team Goat", "Explosive Goat", "Explosive Goat", "Team Explosive Goat" };
        }
        else
        {
            modes = new string[] { "Goat Chase", "Goat Chase", "Explosive Goat" };
        }
        string mod = modes[UnityEngine.Random.Range(0, modes.Length)];
        // Two randomly chosen players form team A and the first two remaining form team B. This
        // takes exactly four removals, which is why team modes need more than three players.
        if (mod.Contains("Team"))
        {
            Team ta = new Team();
            Team tb = new Team();
            int ir = UnityEngine.Random.Range(0, ps.Count);
            ta.addPlayer(ps[ir]);
            ps.RemoveAt(ir);
            ir = UnityEngine.Random.Range(0, ps.Count);
            ta.addPlayer(ps[ir]);
            ps.RemoveAt(ir);
            ir = 0;
            tb.addPlayer(ps[ir]);
            ps.RemoveAt(ir);
            ir = 0;
            tb.addPlayer(ps[ir]);
            ps.RemoveAt(ir);
        }
        else
        {
            int ir = ps.Count;
            while (ir-- > 0)
            {
                Team t = new Team();
                t.addPlayer(ps[ir]);
            }
        }
        sessionStats.currentMode = mod;
        sessionStats.headHunter = false;
        sessionStats.numMatchesToWin  = sessionStats.numMatchesToWinBomb = 1;
        // Random.Range with ints excludes the upper bound, so the points index is 0 to 6 and
        // powerup frequency is 0 to 3.
        sessionStats.numPointsToGet = sessionStats.numPointsToGetArray[UnityEngine.Random.Range(0, 7)];
        sessionStats.powerupFrequency = UnityEngine.Random.Range(0, 4);
        RandomLevel();
        beginGameplay(null);

        
    }
    /// <summary>
    /// Caroussel2.chooseRandom sets FPI.currentInfo, and its system name becomes the level to load.
    /// </summary>
    void RandomLevel()
    {
        Caroussel2.chooseRandom();
        GameMaster.currentLevel = FPI.currentInfo.systemName;
    }
    /// <summary>
    /// Ends attract mode. The pending "quitAttract" auto-quit is cancelled so it cannot fire a
    /// second time during the transition.
    /// </summary>
    public void quitTrailer(UI bt=null)
    {
        inMedal = false;
        PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("quitAttract");
        UI.transitTo(quitTrailerImmediate);
    }
    /// <summary>
    /// Tears down attract mode: the match ends, volume and players are reset, and the bomb ranker
    /// is restored. It then returns to the splash, makes the normal session active and re-arms the
    /// idle timer with the shorter loop delay. All three sessions are reset so no attract or random
    /// settings carry over.
    /// </summary>
    void quitTrailerImmediate()
    {
        resetAll();
        GameMaster.endGameplay(true);
        AudioController.SetGlobalVolume(1);
        resetPlayers();
        ((BombModeRanker)GameRanker.bombInstance).comeBack();
        goBackToSplashInstant();
        sessionStats = normalSessionStats;
        sessionStats.attractMode = false;

        resetAttract(true);
        demoSessionStats.newSession(false);
        normalSessionStats.newSession(false);
        randomSessionStats.newSession(false);
        UI.getPage("attract").hide(false);

        PuppetMaster.WaitToDo(delegate()
        {
            AudioController.PlayMusic("menu");
        }, 60);
    }

    /// <summary>
    /// Returns the interface to a neutral state: medals are finished, transition listeners are told
    /// to exit, pending waits and the debrief tween are stopped, the last and debriefing flags are
    /// cleared, and every overlay page is hidden at once.
    /// </summary>
    void resetAll()
    {
        ControllerPage.inputBlocked3 = false;
        inMedal = false;
        finishMedals();
        Master.caller.Call("transitBeginExit");
        Master.caller.Call("transitEndExit");
        PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo(null);
        instance.interfacePuppetMaster.CancelWaitToDo(null);
        if (instance.interfacePuppetMaster.GetTween("debriefTween") != null)
        {
            instance.interfacePuppetMaster.GetTween("debriefTween").Kill();
        }

        FPI.last = false;
        FPI.instance.debriefing = false;
        UI.getPage("pop_go").hide(true);
        UI.getPage("pop_go_collector").hide(true);
        UI.getPage("pop_blow").hide(true);
        UI.getPage("sc_debrief").hide(true);
        UI.getPage("sc_tuto_Collector").hide(true);
        UI.getPage("sc_tuto_Explosive Goat").hide(true);
        UI.getPage("sc_tuto_Team Explosive Goat").hide(true);
        UI.getPage("sc_tuto_Team Goat").hide(true);
        UI.getPage("sc_tuto_Goat Chase").hide(true);
        UI.getPage("sc_pause").hide(true);
        UI.getPage("sc_cameoList").hide(true);
        UI.getPage("sc_unlock_ai").hide(true);
        UI.getPage("sc_unlock_cameo").hide(true);
        UI.getPage("sc_unlock_level").hide(true);
        UI.getPage("cameoGauge").hide(true);
        UI.getPage("cameoGauge").hide(true);
        UI.getPage("sc_unlock_mode").hide(true);
        UI.getPage("sc_settings_classicGame").hide(true);
        UI.getPage("pressBackSettings").hide(true);
        UI.getPage("DarkBG2").hide(true);
        UI.getPage("DarkBG").hide(true);
        UI.getPage("pop_hiScore").hide(true);
        UI.getPage("pressToSettings").hide(true);
        UI.getPage("sc_settings").hide(true);
        UI.getPage("sc_settings_explosiveGame").hide(true);
        UI.getPage("sc_settings_explosiveTeamGame").hide(true);
        UI.getPage("DarkBG3").hide(true);
        UI.getPage("DarkBG4").hide(true);
        UI.getPage("pressToSettings").hide(true);
        UI.getPage("pressStartMode").hide(true);
        UI.getPage("pressStartChars").hide(true);
        UI.getPage("pressStartLevel").hide(true);
        UI.getPage("versusWarningGame").hide(true);
        UI.getPage("tournamentMini").hide(true);
        UI.getPage("tournamentFinal").hide(true);
        UI.getPage("tournamentWon").hide(true);
        UI.getPage("tournamentWonNoShowdown").hide(true);
        UI.getPage("escToQuit").hide(true);
          // An open adjustment page is confirmed through endAdjustment, which saves the camera
          // setting, before the page is hidden.
          if (UI.getPage("sc_AdjustScreen").shown)
          {
              endAdjustment();
          }
          UI.getPage("sc_AdjustScreen").hide(true);
        closeDebrief();
    }

    /// <summary>
    /// Hides every debrief, versus and winner page. The session switches back to normal unless a
    /// showdown is running, since the showdown rematch must keep its session.
    /// </summary>
    void closeDebrief()
    {
        if (!sessionStats.showdown)
        {
            sessionStats = FPI.normalSessionStats;
        }
        ControllerPage.inputBlocked3 = false;
        UI.getPage("versusLost").hide(true);
        UI.getPage("Spotlight").hide(true);
        UI.getPage("DarkBG").hide(true);
        UI.getPage("coloredBG1").hide(true);
        UI.getPage("coloredBG2").hide(true);
        UI.getPage("coloredBG3").hide(true);
        UI.getPage("coloredBG4").hide(true);
        UI.getPage("versus").hide(true);
        UI.getPage("versus2").hide(true);
        UI.getPage("versus3").hide(true);
        UI.getPage("versusWarning").hide(true);
        UI.getPage("tournamentWon").hide(true);
        UI.getPage("tournamentWonNoShowdown").hide(true);
        UI.getPage("pressStart2").hide(true);
        UI.getPage("sc_debrief").hide(true);
        UI.getPage("sc_noPageForBomb").hide(true);
        UI.getPage("goatoverlay").hide(true);
        UI.getPage("pop_Winner").hide(true);
        UI.getPage("pop_finish").hide(true);
        UI.getPage("pop_finish2").hide(true);
        Master.caller.Call("hideFirework");
        ((BombModeDebriefer)BombModeDebriefer.instance).gameObject.SetActive(false);
        
    }

    /// <summary>
    /// Shows the white flash and hides it again after 20.
    /// </summary>
    public void flash()
    {
        UI.getPage("whiteFlash").show(false);
        PuppetMaster.WaitToDo(delegate { UI.getPage("whiteFlash").hide(false); }, 20);
    }

    /// <summary>
    /// Arms the idle timer that starts attract mode: 60*60 after boot or after input, and 15*60
    /// when coming back from an attract loop. checkIfAction calls this on any input, and it does
    /// nothing while attract mode runs.
    /// </summary>
    void resetAttract(bool fromLoop = false)
    {
        if (sessionStats.attractMode)
        {
            return;
        }
        int howMuch;
        if (!fromLoop)
        {
            howMuch = 60 * 60;
        }
        else
        {
            howMuch = 15 * 60;
        }
        PuppetMaster.WaitToDo(attractModeEngage, howMuch, "quitAuto");
    }
    /// <summary>
    /// The condition pre-decrements, so the loop visits rooms 4, 3, 2 and 1 and never 0. Each room
    /// is quit as both a human and a computer before the player list is wiped.
    /// </summary>
    void resetPlayers()
    {
        int i = 5;
        while ((i = i - 1) > 0)
        {
            UI.getItem("sc_enterPlayer" + i).GetComponent<CharSelectRoom>().quit(false,false,false);
            UI.getItem("sc_enterPlayer" + i).GetComponent<CharSelectRoom>().quitComputer(false, false, false);

        }
        PlayerManager.wipeAll();
        FPI.sessionStats.currentMode = "Goat Chase";
    }

    /// <summary>
    /// Starts the colour-cycling panels and hands the saved zoom to the adjustment camera.
    /// </summary>
    public void beginCamAdjustment(UI bt=null)
    {
        UI.getPage("sc_AdjustScreen").show(false);
        CyclingColorsPanel[] ls = UI.getItem("pageFlashh").GetComponentsInChildren<CyclingColorsPanel>();
        foreach (CyclingColorsPanel l in ls)
        {
            l.begin();
        }
        shaker.GetComponentInChildren<AdjustmentCamera>().start(Master.stats.settingsStats.camAdj);
    }

    /// <summary>
    /// Stops the panels, stores the confirmed zoom, marks the screen as calibrated and saves. On
    /// the first boot it then continues into the splash flow.
    /// </summary>
    public void endAdjustment(UI bt=null)
    {
        CyclingColorsPanel[] ls = UI.getItem("pageFlashh").GetComponentsInChildren<CyclingColorsPanel>();
        foreach (CyclingColorsPanel l in ls)
        {
            l.end();
        }

        UI.getPage("sc_AdjustScreen").hide(false);
        Master.stats.settingsStats.camAdj = shaker.GetComponentInChildren<AdjustmentCamera>().confirm();
        Master.stats.progressionStats.setScreen = true;
        StatsCentral.save();
        if (!began)
        {
            beginReal();
        }
    }
    /// <summary>
    /// Frees input after a further 10 under the same "unblockInput" tag as its caller.
    /// </summary>
    void beginCanControl()
    {
        PuppetMaster.WaitToDo(delegate { ControllerPage.inputBlocked = false; }, 10, "unblockInput");
    }
    /// <summary>
    /// Called by the animator when the shine clip finishes, hiding the shine until the next logo
    /// event.
    /// </summary>
    void deactivateShine(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        introShine.SetActive(false);
    }
    void onLogoShine()
    {
        introShine.SetActive(true);
        introShine.GetComponent<tk2dSpriteAnimator>().Play();

    }

    /// <summary>
    /// Per-update watcher installed by beginReal. It does nothing in attract mode. It detects
    /// console controllers, re-arms the idle timer on any input, manages the keyboard prompt and
    /// map, and checks for quit.
    /// </summary>
    void checkIfAction()
    {
        if (sessionStats.attractMode)
        {
            return;
        }
        if (TranslatorImage.platform != "ps4")
        {
            // Combining the automatic sensing of new input devices with an inspection of
            // the value of GetJoystickNames(), this tells when a PS3/4 device is connected.
            string[] rawAndFakeJoystickNames = Input.GetJoystickNames();
            int i = -1;
            // Once any joystick name matches, the platform stays "ps4". Nothing here switches it
            // back.
            while ((i = i + 1) < rawAndFakeJoystickNames.Length)
            {
                string logName = rawAndFakeJoystickNames[i].ToUpper();
                // Found a PS3/4 device... 
                if (logName.Contains("PS3") || logName.Contains("SONY") || logName.Contains("PLAYSTATION") || logName.Contains("PS4"))
                {
                    TranslatorImage.platform = "ps4";
                }
            }
        }
        // Any of these buttons, or any stick or d-pad axis beyond 0.2, counts as activity and
        // pushes attract mode back.
        if (MultiPlayerInterface.GetButtonStatic(ControllerButton.storeMovieAction) || 
			MultiPlayerInterface.GetButtonStatic(ControllerButton.start) || 
			MultiPlayerInterface.GetButtonStatic(ControllerButton.a) ||
			MultiPlayerInterface.GetButtonStatic(ControllerButton.b) || 
			MultiPlayerInterface.GetButtonStatic(ControllerButton.x) || 
			Mathf.Abs(MultiPlayerInterface.GetAxisStatic(ControllerAxis.aX)) > 0.2f || 
			Mathf.Abs(MultiPlayerInterface.GetAxisStatic(ControllerAxis.aY)) > 0.2f||
			Mathf.Abs(MultiPlayerInterface.GetAxisStatic(ControllerAxis.h)) > 0.2f ||
			Mathf.Abs(MultiPlayerInterface.GetAxisStatic(ControllerAxis.v)) > 0.2f
            ){
            resetAttract();
		}
        // The first keyboard use shows the keyboard prompt if the settings prompt is visible and
        // starts the timer that hides it.
        if (!usesKeyboard)
        {
            if (OuyaKeys.useKeyboard)
            {
                usesKeyboard = true;
                if (UI.getPage("pressToSettings").shown)
                {
                    UI.getPage("pressToKeyboard").show(false);
                }
                resetNoKeyboard();
            }
		}
        else
        {
			// The key map stays open only while select is held with the argument 5. Releasing it
			// closes the map.
			if(!UI.getPage("sc_keyboardMap").shown){
				if(UI.getPage("pressToKeyboard").shown && MultiPlayerInterface.GetButtonStatic(ControllerButton.select,5)){
					UI.getPage("sc_keyboardMap").show(false);
				}
			}else{
				if(!MultiPlayerInterface.GetButtonStatic(ControllerButton.select,5)){
					UI.getPage("sc_keyboardMap").hide(false);
				}
			}
            // While keyboard use keeps being flagged, the hide timer is re-armed each update, so
            // the prompt stays until input stops.
            if (OuyaKeys.useKeyboard)
            {
                resetNoKeyboard();
            }
        }

        checkQuit();
	}
    /// <summary>
    /// After 1200 under "resetKeyboard", hides the prompt and clears both keyboard flags, which
    /// lets the prompt appear again on the next keyboard use.
    /// </summary>
    void resetNoKeyboard()
    {
        PuppetMaster.WaitToDo(delegate { 
            UI.getPage("pressToKeyboard").hide(false);
            OuyaKeys.useKeyboard = usesKeyboard = false;
        }, 1200,"resetKeyboard");
    }

    /// <summary>
    /// Quits only while the quit prompt is visible and settings are closed. The Steam API is shut
    /// down before the application exits.
    /// </summary>
    void checkQuit()
    {
        if (Input.GetButtonDown("quit") && UI.getPage("escToQuit").shown && !UI.getPage("sc_settings").shown)
        {
            Debug.Log("QUIT");
            SteamAPI.Shutdown();
            Application.Quit();
        }
    }

    /// <summary>
    /// Enters character select from the splash: a leftover ghost computer is removed, the
    /// per-update bumper check is installed, input is blocked for 140 and a new session is started
    /// before the main screen transition.
    /// </summary>
    public void gotoCharSelect(UI bt = null)
    {
        if (PlayerManager.theCompPlayer != null && PlayerManager.theCompPlayer.isGhost)
        {
			PlayerManager.removePlayer(PlayerManager.theCompPlayer);
		}
        PuppetMaster.SetUpdate(this.fuckoff, "fuckoff");
        AudioController.Play("UI_Click_Proceed");
        ControllerPage.inputBlocked = true;
        PuppetMaster.WaitToDo(delegate { ControllerPage.inputBlocked = false; }, 140, "unblockInput");

        PlayerManager.wipeTeams();
        sessionStats.newSession(false);
        gotoMainScreenT();
        UI.getPage("escToQuit").show(false);
        UI.getPage("sc_debriefWall").hide(true);
        PlayerManager.everyoneCanInteract = true;
    }
	/// <summary>
	/// Pausing is disabled and music is paused before the level reloads behind a transition.
	/// </summary>
	public void restart(UI bt = null)
    {
		GameMaster.canPause = false;
		AudioController.PauseMusic(0);
       UI.transitTo(delegate()
       {
           NextCameoUnlockGauge.inst.hide(true);
           GameMaster.restart();
           UI.getPage("sc_debrief").hide(true);
       });
	}
    /// <summary>
    /// Both keyboard-prompt helpers act only after keyboard input has been detected.
    /// </summary>
    public void hideToKeyboard(UI bt = null)
    {

        if (usesKeyboard)
        {
            UI.getPage("pressToKeyboard").hide(false);
        }
    }
    public void showToKeyboard(UI bt = null)
    {
        if (usesKeyboard)
        {
            UI.getPage("pressToKeyboard").show(false);
        }
    }
    /// <summary>
    /// Target Challenge always starts on a fresh session. gameObjectNumToDelete is a random 1 or 2,
    /// because the int Range excludes 3.
    /// </summary>
    void startLevel(string level)
    {
        if (sessionStats.currentMode == "Collector")
        {
            sessionStats.newSession(false);
        }
		UI.getPage ("pressToSettings").hide (false);
        sessionStats.gameObjectNumToDelete = UnityEngine.Random.Range(1, 3);
		GameMaster.startLevel(level);
	}
	
	/// <summary>
	/// Shows the pause page and installs isitPressingBbegin, so holding B from the pause screen
	/// starts the quit meter.
	/// </summary>
	public void onPause(){

        if(!sessionStats.demoMode){
            UI.getPage("pressToSettings").show(false);
        }
		UI.getPage("sc_pause").show(false);
        PuppetMaster.SetUpdate(isitPressingBbegin, "holdB itch");
        AudioController.PauseMusic(0);
       
        AudioController.PauseCategory("SFX", 0);
        AudioController.Play("ui_pause_000");
    }
	
	/// <summary>
	/// Removes the hold-B watcher at once but restores sound effects and music only after 5.
	/// Resetting the music volume to its current value applies it again to the resumed track.
	/// </summary>
	public void onResume(){
        PuppetMaster.SetUpdate(null, "holdB itch");
        UI.getPage("sc_pause").hide(false);
        UI.getPage("pressToSettings").hide(false);
        PuppetMaster.WaitToDo(delegate
        {
            AudioController.UnpauseCategory("SFX", 0);
            if (AudioController.GetCurrentMusic())
            {
                AudioController.GetCurrentMusic().Play(0);
            }
            AudioController.SetCategoryVolume("Music", AudioController.GetCategoryVolume("Music"));
        }, 5);
        AudioController.Play("ui_pause_000");
        
	}

	/// <summary>
	/// Starts gameplay and the HUD. Non-Collector modes remove the target layer, pick and start a
	/// ranker after 5, and hide target mode. Collector disables every ranker and gives the helper
	/// the target challenge instead.
	/// </summary>
	public void onGameReady(){
        beginGameplayForReal();
		UI.getPage("hud").show(false);
        if (sessionStats.currentMode != "Collector")
        {
            UnityEngine.Object.Destroy(GameObject.Find("09_Targets_Layer"));
            GameRanker.decideWhichInstance();
            GameRanker.instance.gameObject.SetActive(true);
            TargetChallengeMode.instance.gameObject.SetActive(false);
            GoatPin.inst.hide(true);
            PuppetMaster.WaitToDo(GameRanker.instance.start, 5);
        }
        else {
            GameRanker.inst.gameObject.SetActive(false);
            GameRanker.teamInstance.gameObject.SetActive(false);
            GameRanker.bombInstance.gameObject.SetActive(false);
            TargetChallengeMode.instance.gameObject.SetActive(true);
            GameMaster.helper.targetMode = TargetChallengeMode.instance;
            PuppetMaster.WaitToDo(TargetChallengeMode.instance.start, 5);
        }
	}

    public void onEndGameplay()
    {
        UI.getPage("sc_pause").hide(false);
        GoatPin.inst.hide(true);
        setAllParticlesColor("FPI");
    }
	
	/// <summary>
	/// Targets are cleared before the transition so none are left from the previous match.
	/// </summary>
	public void beginGameplay(UI bt){
        TargetChallengeMode.instance.clearTargets();
        UI.transitTo(beginGameplayT);
		
	}
	
    /// <summary>
    /// Confirms the chosen mode. Only a human press is accepted. Tournament opens the second mode
    /// selecter. Mystery starts a random match at once. Other modes set up teams and open level
    /// select.
    /// </summary>
    public void gotoLevelSelectFromMode(UI bt=null){

        if (!PlayerManager.isHumanPlayer(MultiPlayerInterface.whichPlayerPressed))
        {
            return;
        }
        Master.caller.Call("gameModeSelected");

        // In tournament mode the ghost computer is confirmed and the flow moves to the second
        // selecter instead of level select.
        if (sessionStats.currentMode == "tournament")
        {
            if (PlayerManager.theCompPlayer != null && PlayerManager.theCompPlayer.isGhost)
            {
                PlayerManager.theCompPlayer.isConfirmed = true;
                PlayerManager.theGhostPlayer.confirmMe();
            }
            
         
            gotoNextSelectMode();
            return;
        }
        bool pageHasChanged = false;
        // Mystery skips level select. pageHasChanged then suppresses the carousel setup below and
        // only fires the transition events.
        if (sessionStats.currentMode == "mystery")
        {
            if (PlayerManager.theCompPlayer != null && PlayerManager.theCompPlayer.isGhost)
            {
                PlayerManager.theCompPlayer.isConfirmed = true;
            }
            AudioController.PauseMusic(0);
            AudioController.Play("Percussion_Stinger");
            randomSessionStats.demoMode = false;
            mysteryMatch();
            pageHasChanged = true;
        }
		// Target Challenge is solo, so a ghost computer is unconfirmed and removed.
		if (sessionStats.currentMode == "Collector")
        {
			
			if(PlayerManager.theCompPlayer != null && PlayerManager.theCompPlayer.isGhost){
				PlayerManager.theCompPlayer.isConfirmed = false;
				PlayerManager.theGhostPlayer.infirmMe();
				PlayerManager.removePlayer(PlayerManager.theCompPlayer);
			}
		}
        if (!pageHasChanged)
        {
			// Team modes stay on mode select until TeamSelecter reports valid teams.
			if (FPI.sessionStats.currentMode == "Team Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
            {
				if(!TeamSelecter.goodTeams){
					return;
				}
			}
			// Team modes get two empty teams and Collector gets one. Listeners then fill them from
			// the matching "Set ..." call.
			if (FPI.sessionStats.currentMode == "Team Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
            {
				PlayerManager.wipeTeams();
				new Team();
				new Team();
				Master.caller.Call("Set Teams");
			}
			else if (FPI.sessionStats.currentMode == "Collector") {
				new Team();
				Master.caller.Call("Set one Team");
            }
            else
            {
				Master.caller.Call("Set no Team");
			}
            // Refreshes the settings button sprite according to whether the mode's settings are at
            // default.
            if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
            {
                surveyExplos();
            }
            else
            {
                surveyClassic();
            }
			
			AudioController.Play("UI_Click_Proceed");
            updateShownLevels();
			PuppetMaster.SetUpdate(null, "fuckoff");
			CarousselComplement.inst.populate();


			// The first entry after leaving level select moves the carousel to index 1. Later
			// entries keep the selection.
			if (!alreadyLevel)
            {
				alreadyLevel = true;
                Caroussel2.instance.SelectNew(1, true);
			}
            random = false;
        }
        Master.caller.Call("gotoLevelSelect");
        if (!pageHasChanged)
        {
            CarousselComplement.inst.select(currentInfo, true);
        ControllerPage.inputBlocked = true;
        }
		instantTransition = false;
        if (!pageHasChanged)
        {
            UI.getPage("sc_levelSelect").show(false);
            GameMaster.caller.Call("KillToiLaCodedBeast");
            screenGoingTo = 3;
        }
        else
        {
            Master.caller.Call("transitBeginExit");
            Master.caller.Call("transitBeginEnter");
        }
        UI.getPage("sc_modeSelect").hide(false);
        UI.getPage("caroussel").hide(true);
	}
    /// <summary>
    /// Swaps GameModeSelecter.inst to the second selecter page and starts it. goBackMode reverses
    /// this.
    /// </summary>
    void gotoNextSelectMode()
    {
        AudioController.Play("UI_Click_Proceed");
        UI.getPage("GameModeSelecter").hide(false);
        GameModeSelecter.inst = UI.getPage("GameModeSelecter2").GetComponent<GameModeSelecter>();
        GameModeSelecter.inst.begin();
    }
    void goBackMode()
    {
        AudioController.Play("UI_Click_Return");
        UI.getPage("GameModeSelecter2").hide(false);
        GameModeSelecter.inst = UI.getPage("GameModeSelecter").GetComponent<GameModeSelecter>();
        GameModeSelecter.inst.begin();
    }
	/// <summary>
	/// Leaves character select for mode select. It decides on demo mode, fills in computer players,
	/// syncs demo flags across sessions and blocks input for the page change.
	/// </summary>
	public void gotoModeSelectFromCharScreen(UI bt =null)
    {
        // Demo is chosen only when a fresh SessionStats defaults to demo and RB and LB (for the
        // presser) are not both held.
        bool startDemo = (!MultiPlayerInterface.GetButtonStatic(ControllerButton.rb) || !MultiPlayerInterface.GetButtonStatic(ControllerButton.lb, MultiPlayerInterface.whichPlayerPressed)) && new SessionStats().demoMode;
        if (!PlayerManager.isHumanPlayer(MultiPlayerInterface.whichPlayerPressed) || PlayerManager.numHumanPlayers == 0)
        {
            return;
        }
		Master.caller.Call("compileComputers");


        UI.getPage("escToQuit").hide(false);
        // In demo with only humans, computer players are added from the highest free colour index
        // down. The loop stops once three players play or the index reaches 1. For one human with
        // free colours [a, b, c], it adds c and then b.
        if (startDemo && PlayerManager.numHumanPlayers == PlayerManager.numPlayers)
        {
            List<int> pcols = PlayerManager.availableColorSlots;
            for (int i = pcols.Count - 1; i >= 0; i--)
            {
                PlayerInfo en = new PlayerInfo(pcols[i], PlayerManager.availablePlayerSlots[0], true);
                PlayerManager.addPlayer(en);
                if (i <= 1 || PlayerManager.PlayingPlayers.Length >= 3)
                {
                    break;
                }
            }
        }else
        {
            createGhostPlayer();
        }
        // A roster change since the last visit resets teams and the session once.
        if (newGame)
        {
            PlayerManager.wipeTeams();
            FPI.sessionStats.newSession(false);
            newGame = false;
        }

        if (startDemo)
        {
			UI.getPage("pressToSettings").hide(false);	
        }else
        {

           UI.getPage("pressToSettings").show(false);

        }

        FPI.sessionStats.demoMode = startDemo;
        demoSessionStats.demoMode = startDemo;
        normalSessionStats.demoMode = startDemo;
        // Demo matches always use AI difficulty 0.
        if (startDemo)
        {
            sessionStats.aiDifficulty = 0;
        }

        PlayerManager.everyoneCanInteract = false;
        alreadyLevel = false;
        AudioController.Play("UI_Click_Proceed");
        GameModeSelecter.inst = UI.getPage("GameModeSelecter").GetComponent<GameModeSelecter>();
        instantTransition = false;
		ControllerPage.inputBlocked = true;
        UI.getPage("sc_modeSelect").show(false);
        UI.getPage("sc_mainMenu").hide(false);
        GameModeSelecter.inst.begin ();
        screenGoingTo = 2;
    }
    /// <summary>
    /// Adds an unconfirmed ghost computer only when exactly one player is playing, using the first
    /// free colour and slot.
    /// </summary>
    void createGhostPlayer()
    {
        if (PlayerManager.PlayingPlayers.Length == 1)
        {
            List<int> pcols = PlayerManager.availableColorSlots;
	            
            PlayerInfo en = new PlayerInfo(pcols[0], PlayerManager.availablePlayerSlots[0], true);
            en.isGhost = true;
            en.isConfirmed = false;
            PlayerManager.addPlayer(en);
        }    
    }
    /// <summary>
    /// Goes back to mode select when the session has not begun or the mode is Collector, because
    /// the double negation reduces to mode == "Collector".
    /// </summary>
    public void pressBOnLevelSelect(UI bt =null)
    {
        if (!sessionStats.began || !(sessionStats.currentMode != "Collector"))
        {
            gotoModeSelectFromLevel();
        }
    }
    /// <summary>
    /// Restarts the hold-B counter unless settings are open.
    /// </summary>
    public void pressBOnPause(UI bt =null)
    {
        if (UI.getPage("sc_settings").shown)
        {
            return;
        }
        bTime = 0;
    }
    /// <summary>
    /// Per-update watcher: a B press while settings are closed opens the confirm page and switches
    /// to isitPressingB.
    /// </summary>
    public void isitPressingBbegin()
    {
        if (MultiPlayerInterface.GetButtonStatic(ControllerButton.b,true) && !UI.getPage("sc_settings").shown)
        {
            beginPressBToIsitPressingB();
        }
    }
    public void beginPressBToIsitPressingB()
    {
        UI.getPage("sc_confirmQuit").show(false);
        bTime = 0;
        PuppetMaster.SetUpdate(isitPressingB, "holdB itch");
    }

    /// <summary>
    /// Hides the spotlight and shows the goat overlay.
    /// </summary>
    public void blinkMe(UI bt)
    {
        UI.getPage("Spotlight").hide(false);
        showGoatScroll();
    }

    void showGoatScroll()
    {
        UI.getPage("goatoverlay").show(false);
    }

    /// <summary>
    /// Quit meter. It keeps counting while B is held and also during the first 25 counts even after
    /// release. At 80 it quits, chosen by session: random ends the match to mode select (or quits
    /// attract in event mode), and every other mode returns to level select. Releasing after 25
    /// cancels and goes back to watching for B unless gameplay is running.
    /// </summary>
    void isitPressingB()
    {
        if (MultiPlayerInterface.GetButtonStatic(ControllerButton.b,true) || bTime < 25)
        {
            // With any settings page open the counter is frozen and the meter stays where it is.
            if (!UI.getPage("sc_settings").shown && !UI.getPage("sc_settings_explosiveGame").shown && !UI.getPage("sc_settings_explosiveTeamGame").shown && !UI.getPage("sc_settings_classicGame").shown)
            {
                bTime++;
                UI.getItem("holdBMeter1").GetComponent<Meter>().update(bTime/80);
                if (bTime >= 80)
                {
                    if (FPI.sessionStats.isRandom)
                    {
                        if (Master.eventMode)
                        {
                            quitTrailer();
                            UI.getPage("sc_confirmQuit").hide(false);
                            PuppetMaster.SetUpdate(null, "holdB itch");
                        }
                        else {
                            // Gameplay ends behind a transition. Mode select follows after 1, and
                            // menu music plus input restore come 30 later under "quitGameplay".
                            UI.transitTo(delegate
                            {
                                GameMaster.endGameplay(true);
                                UI.getPage("sc_debrief").hide(true);
                                PuppetMaster.WaitToDo(delegate { gotoModeSelectFromGame(); }, 1);
                                PuppetMaster.WaitToDo(delegate
                                {
                                    AudioController.PlayMusic("menu");
                                    ControllerPage.inputBlocked = false;
                                    PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("unblockInput");
                                    showUnlocksMaybe();
                                }, 30, "quitGameplay");

                            });
                            UI.getPage("sc_confirmQuit").hide(false);
                            PuppetMaster.SetUpdate(null, "holdB itch");
                        }
                        return;
                    }
                    else if (FPI.sessionStats.currentMode == "Collector")
                    {

                        if (UI.getPage("sc_levelSelect").shown)
                        {
                            gotoModeSelectFromLevel();
                        }
                        else
                        {
                            UI.transitTo(delegate
                            {
                                GameMaster.endGameplay(true);
                                UI.getPage("sc_debrief").hide(true);
                                PuppetMaster.WaitToDo(gotoLevelSelect, 1);
                                PuppetMaster.WaitToDo(delegate
                                {
                                    AudioController.PlayMusic("menu");
                                    ControllerPage.inputBlocked = false;
                                    PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("unblockInput");
                                    showUnlocksMaybe();
                                }, 30, "quitGameplay");

                            });
                        }
                    }
                    else if (UI.getPage("sc_levelSelect").shown)
                    {
                        gotoModeSelectFromLevel();
                    }
                    else
                    {
                        UI.transitTo(delegate
                        {
                            GameMaster.endGameplay(true);
                            UI.getPage("sc_debrief").hide(true);
                            PuppetMaster.WaitToDo(gotoLevelSelect, 1);
                            PuppetMaster.WaitToDo(delegate
                            {
                                AudioController.PlayMusic("menu");
                                ControllerPage.inputBlocked = false;
                                PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("unblockInput");
                                showUnlocksMaybe();
                            }, 30, "quitGameplay");
                           
                        });

                    }
                    UI.getPage("sc_confirmQuit").hide(false);
                    PuppetMaster.SetUpdate(null, "holdB itch");
                }
                return;
            }
        }
        // Released early: the confirm page closes. Outside Play the begin watcher is reinstalled
        // so B can start again; in Play the watcher is removed because onPause installs it.
        AudioController.Play("ui_pause_001");
        UI.getPage("sc_confirmQuit").hide(false);
        if (GameMaster.gameState != ActiveState.Play)
        {
            PuppetMaster.SetUpdate(isitPressingBbegin, "holdB itch");
        }
        else
        {
            PuppetMaster.SetUpdate(null, "holdB itch");
        }
    }

    /// <summary>
    /// Back from level select to mode select. The ghost is rebuilt for a solo player and the
    /// session is renewed with the demo flag kept, since newSession would otherwise change it.
    /// </summary>
    public void gotoModeSelectFromLevel(UI bt =null){

        if (PlayerManager.theCompPlayer != null && PlayerManager.theCompPlayer.isGhost)
        {
            PlayerManager.removePlayer(PlayerManager.theCompPlayer);
        }
        if (PlayerManager.PlayingPlayers.Length == 1)
        {
            createGhostPlayer();
        }
        alreadyLevel = false;
        PlayerManager.wipeTeams();
        bool demo = FPI.sessionStats.demoMode;
        FPI.sessionStats.newSession(false);
        FPI.sessionStats.demoMode = demo;
        Debug.Log("Just changed DemoMode to: " + demo);
        AudioController.Play("UI_Click_Return");
        GameModeSelecter.inst = UI.getPage("GameModeSelecter").GetComponent<GameModeSelecter>();
        instantTransition = false;
		ControllerPage.inputBlocked = true;
        UI.getPage("sc_modeSelect").show(false);
        UI.getPage("sc_mainMenu").hide(false);
        GameModeSelecter.inst.begin ();
        screenGoingTo = 2;
    }
    /// <summary>
    /// Same as gotoModeSelectFromLevel but coming out of gameplay: instantTransition makes the
    /// parallax snap, the second selecter is hidden, and the floating goat is recreated.
    /// </summary>
    public void gotoModeSelectFromGame(UI bt=null)
    {
        if (PlayerManager.theCompPlayer != null && PlayerManager.theCompPlayer.isGhost)
        {
            PlayerManager.removePlayer(PlayerManager.theCompPlayer);
        }
        if (PlayerManager.PlayingPlayers.Length == 1)
        {
            createGhostPlayer();
        }

        UI.getPage("MainInterfaceParallax").show(false);
        alreadyLevel = false;
        PlayerManager.wipeTeams();
        bool demo = FPI.sessionStats.demoMode;
        FPI.sessionStats.newSession(false);
        FPI.sessionStats.demoMode = demo;
        GameModeSelecter.inst = UI.getPage("GameModeSelecter").GetComponent<GameModeSelecter>();
        instantTransition = true;
        ControllerPage.inputBlocked = true;
        UI.getPage("sc_modeSelect").show(false);
        UI.getPage("sc_mainMenu").hide(false);
        UI.getPage("GameModeSelecter2").hide(true);
        GameModeSelecter.inst.begin();
        screenGoingTo = 2;
        createAFloatingGoatUI();
    }

    /// <summary>
    /// Hides both mode selecter pages without animation being skipped.
    /// </summary>
    public void hideModeSelecters(UI bt = null)
    {
        UI.getPage("GameModeSelecter").hide(false);
        UI.getPage("GameModeSelecter2").hide(false);
    }
   
    /// <summary>
    /// Settings cannot be opened in demo. The current language is recorded and the press-start
    /// prompts are hidden.
    /// </summary>
    public void showSettings(UI bt =null){
        if (sessionStats.demoMode)
        {
            return;
        }
        UI.getPage("sc_settings").show(false);
		UI.getPage("sc_confirmQuit").hide(false);
        UI.getPage("escToQuit").hide(false);
        lastLanguage = Master.stats.settingsStats.language;
        UI.getPage("DarkBG2").show(false);
        UI.getPage("pressBackSettings").show(false);

        hilightMe(UI.getItem("sound").GetComponent<UI>());
        hidePressStartGroup();
	}

    /// <summary>
    /// Hides every shown page of the "pressStart" group and remembers one in lastShown. Because the
    /// loop runs backwards and overwrites, the page remembered is the first shown page in list
    /// order. showPressStartGroup and closeClassicSettings show it again.
    /// </summary>
    public void hidePressStartGroup()
    {
        List<Page> pageList = UI.getGroup("pressStart");
        lastShown = null;
        int quantPage = pageList.Count;
        while (quantPage-- > 0)
        {
            Page dele = pageList[quantPage];
            if (dele.shown)
            {
                lastShown = dele;
                dele.hide(false);
            }
        }
        if (UI.getPage("MainInterfaceParallax").shown)
        {
            GameMaster.gameState = ActiveState.InterfaceAlternative;
        }

        UI.getPage("pressToSettings").hide(false);
    }

	/// <summary>
	/// Parses the text after the last underscore of the button name as a Language, so "bt_french"
	/// selects french. Enum.Parse throws for a suffix that is not a Language name.
	/// </summary>
	public void selectLanguage(UI bt=null){
		string name = bt.name;
		int foundIt = 0;
		foundIt = name.LastIndexOf ('_');
		name = name.Substring (foundIt+1, name.Length - foundIt -1);
		Master.stats.settingsStats.language = Translator.language = (Language)Enum.Parse(typeof(Language), name);
	}

    /// <summary>
    /// The checkDirection installers all use the "checkDir" tag, so only one stepper runs at a time
    /// and uncheckDirection stops whichever is active.
    /// </summary>
    public void checkDirection(UI bt)
    {
        PuppetMaster.SetUpdate(checkDir, "checkDir");
        AudioController.Play("UI_Click_3");
    }
    public void checkDirectionPower(UI bt)
    {
        PuppetMaster.SetUpdate(checkDirPower, "checkDir");
    }
    public void checkDirectionExplosMatch(UI bt)
    {
        PuppetMaster.SetUpdate(checkDirExplosMatch, "checkDir");
    }
    public void checkDirectionPoints(UI bt)
    {
        PuppetMaster.SetUpdate(checkDirPoints, "checkDir");
    }
    public void checkDirectionMatches(UI bt)
    {
        PuppetMaster.SetUpdate(checkDirMatches, "checkDir");
    }
    public void checkDirectionGameMode(UI bt)
    {
        PuppetMaster.SetUpdate(checkDirGameMode, "checkDir");
    }
    public void checkDirectionMatchesHead(UI bt)
    {
        PuppetMaster.SetUpdate(checkDirMatchesHead, "checkDir");
    }
    /// <summary>
    /// Stick and d-pad axes are added together. While the sum stays beyond 0.6 the value changes on
    /// every update, and the clamp keeps it at 2 or 3. The selecter shows index 0 or 1.
    /// </summary>
    void checkDirExplosMatch()
    {

        float axis = MultiPlayerInterface.GetAxisStatic(ControllerAxis.aX)+MultiPlayerInterface.GetAxisStatic(ControllerAxis.h);
        if (axis > 0.6f)
        {
            FPI.sessionStats.numMatchesToWinBomb++;
        }
        else if (axis < -0.6f)
        {
            FPI.sessionStats.numMatchesToWinBomb--;
        }

        FPI.sessionStats.numMatchesToWinBomb = Mathf.Clamp(FPI.sessionStats.numMatchesToWinBomb, 2, 3);
        UI.getItem("matchesExplosive").GetComponent<Selecter>().select(FPI.sessionStats.numMatchesToWinBomb - 2);
        
    }
    /// <summary>
    /// Powerup frequency is clamped to 0 or 1 here, and the selecter index equals the value.
    /// </summary>
    void checkDirPower()
    {

        float axis = MultiPlayerInterface.GetAxisStatic(ControllerAxis.aX) + MultiPlayerInterface.GetAxisStatic(ControllerAxis.h);
        if (axis > 0.6f)
        {
            FPI.sessionStats.powerupFrequency++;
        }
        else if (axis < -0.6f)
        {
            FPI.sessionStats.powerupFrequency--;
        }
        FPI.sessionStats.powerupFrequency = Mathf.Clamp(FPI.sessionStats.powerupFrequency, 0, 1);
        UI.getItem("powers").GetComponent<Selecter>().select(FPI.sessionStats.powerupFrequency);
    }
    /// <summary>
    /// Matches to win are clamped to 2 or 3 and shown as index 0 or 1.
    /// </summary>
    void checkDirMatches()
    {

        float axis = MultiPlayerInterface.GetAxisStatic(ControllerAxis.aX) + MultiPlayerInterface.GetAxisStatic(ControllerAxis.h);
        if (axis > 0.6f)
        {
            FPI.sessionStats.numMatchesToWin++;
        }
        else if (axis < -0.6f)
        {
            FPI.sessionStats.numMatchesToWin--;
        }

        FPI.sessionStats.numMatchesToWin = Mathf.Clamp(FPI.sessionStats.numMatchesToWin, 2, 3);
        UI.getItem("matches").GetComponent<Selecter>().select(FPI.sessionStats.numMatchesToWin - 2);
    }
    /// <summary>
    /// The points index is clamped to 1 or 2 and looked up in numPointsToGetArray. The selecter
    /// shows index - 1.
    /// </summary>
    void checkDirPoints()
    {
        float axis = MultiPlayerInterface.GetAxisStatic(ControllerAxis.aX) + MultiPlayerInterface.GetAxisStatic(ControllerAxis.h);
        if (axis > 0.6f)
        {
            FPI.sessionStats.pointsToGetIndex++;
        }
        else if (axis < -0.6f)
        {
            FPI.sessionStats.pointsToGetIndex--;
        }
        FPI.sessionStats.pointsToGetIndex = Mathf.Clamp(FPI.sessionStats.pointsToGetIndex, 1, 2);
        FPI.sessionStats.numPointsToGet = sessionStats.numPointsToGetArray[sessionStats.pointsToGetIndex];
        UI.getItem("points").GetComponent<Selecter>().select(FPI.sessionStats.pointsToGetIndex - 1);
    }
    /// <summary>
    /// Right turns head-hunter on and left turns it off. The value is set rather than stepped, so
    /// holding the stick changes nothing further.
    /// </summary>
    void checkDirGameMode()
    {
        float axis = MultiPlayerInterface.GetAxisStatic(ControllerAxis.aX) + MultiPlayerInterface.GetAxisStatic(ControllerAxis.h);
        if (axis > 0.6f)
        {
            FPI.sessionStats.headHunter = true;
        }
        else if (axis < -0.6f)
        {
            FPI.sessionStats.headHunter = false;
        }
        UI.getItem("gameModeExplosive").GetComponent<Selecter>().select(FPI.sessionStats.headHunter ? 1 : 0);

    }
    /// <summary>
    /// Clamps explosive matches to 2 or 3 and passes value - 1, so selecter index 1 or 2.
    /// </summary>
    void checkDirMatchesLastMan()
    {
        float axis = MultiPlayerInterface.GetAxisStatic(ControllerAxis.aX) + MultiPlayerInterface.GetAxisStatic(ControllerAxis.h);
        if (axis > 0.6f)
        {
            FPI.sessionStats.numMatchesToWinBomb++;
        }
        else if (axis < -0.6f)
        {
            FPI.sessionStats.numMatchesToWinBomb--;
        }

        FPI.sessionStats.numMatchesToWinBomb = Mathf.Clamp(FPI.sessionStats.numMatchesToWinBomb, 2, 3);
        UI.getItem("matchesExplosive").GetComponent<Selecter>().select(FPI.sessionStats.numMatchesToWinBomb - 1);
    }
    /// <summary>
    /// Head-hunter matches are clamped to 4 or 5 and shown as index 0 or 1.
    /// </summary>
    void checkDirMatchesHead()
    {
        float axis = MultiPlayerInterface.GetAxisStatic(ControllerAxis.aX) + MultiPlayerInterface.GetAxisStatic(ControllerAxis.h);
        if (axis > 0.6f)
        {
            FPI.sessionStats.numMatchesToWinBombHeadHunt++;
        }
        else if (axis < -0.6f)
        {
            FPI.sessionStats.numMatchesToWinBombHeadHunt--;
        }

        FPI.sessionStats.numMatchesToWinBombHeadHunt = Mathf.Clamp(FPI.sessionStats.numMatchesToWinBombHeadHunt, 4, 5);
        UI.getItem("matchesheadhunter").GetComponent<Selecter>().select(FPI.sessionStats.numMatchesToWinBombHeadHunt - 4);
    }
    /// <summary>
    /// Right selects French and left selects English. The current-language checks stop the sound
    /// from replaying on every update while the stick is held.
    /// </summary>
    void checkDir(){
        float axis = MultiPlayerInterface.GetAxisStatic(ControllerAxis.aX) + MultiPlayerInterface.GetAxisStatic(ControllerAxis.h);
        if (axis > 0.6f && Translator.language != Language.french)
        {
            AudioController.Play("Jump");
            Language lan = Language.french;
            Master.stats.settingsStats.language = Translator.language = lan;
        }
        else if (axis < -0.6f && Translator.language == Language.french)
        {
            AudioController.Play("Jump");
            Language lan = Language.english;
            Master.stats.settingsStats.language = Translator.language = lan;
        }
    }
	/// <summary>
	/// Saves, stops the stepper, removes highlights and restores the prompts. The settings prompt
	/// and press-start group come back only if the cameo list is not open, and the Interface state
	/// is restored on the main interface.
	/// </summary>
	public void closeSettings(UI bt){
		StatsCentral.save();
        uncheckDirection(bt);
        unhilightMe(UI.getItem("showTuto").GetComponent<UI>());
        unhilightMe(UI.getItem("sound").GetComponent<UI>());
        unhilightMe(UI.getItem("language").GetComponent<UI>());
        UI.getPage("pressBackSettings").hide(false);
        if (!sessionStats.demoMode && !UI.getPage("sc_cameoList").shown)
        {
            UI.getPage("pressToSettings").show(false);
        }
        UI.getPage("DarkBG2").hide(false);
        UI.getPage("DarkBG3").hide(false);
        if (!UI.getPage("sc_cameoList").shown)
        {
            showPressStartGroup();
        }
        if (UI.getPage("MainInterfaceParallax").shown)
        {
            GameMaster.gameState = ActiveState.Interface;
        }
	}
    public void uncheckDirection(UI bt)
    {
        PuppetMaster.SetUpdate(null, "checkDir");
    }
	
	/// <summary>
	/// Changes the language in use without writing it to the saved settings.
	/// </summary>
	public void reverseSelectLanguage(string str)
    {
		Translator.language = (Language)Enum.Parse(typeof(Language), str);
	}

	/// <summary>
	/// The background sprite of a button is named after it with "BG". Highlighting appends "_sel"
	/// unless the name already ends in 'l'; unhilightMe cuts from the last underscore. For example
	/// "soundBG" becomes "soundBG_sel" and back. A base name ending in 'l' counts as already
	/// highlighted.
	/// </summary>
	public void hilightMe(UI bt)
    {
		tk2dSprite back = UI.getItem(bt.name + "BG").GetComponent<tk2dSprite>();
		string rs = back.GetCurrentSpriteDef().name;
		if(rs[rs.Length-1]!='l'){
			back.SetSprite(rs + "_sel");
		}
	}
	public void unhilightMe(UI bt)
    {
		tk2dSprite back = UI.getItem(bt.name + "BG").GetComponent<tk2dSprite>();
		string rs = back.GetCurrentSpriteDef().name;
		if(rs[rs.Length-1]=='l'){
			back.SetSprite(rs.Substring(0, rs.LastIndexOf('_')));
		}
	}
    
    /// <summary>
    /// Per-update check under its own tag. Holding LB, RB, A and X together sets unlockLocked.
    /// </summary>
    void fuckoff()
    {
        if (MultiPlayerInterface.GetButtonStatic(ControllerButton.lb) && MultiPlayerInterface.GetButtonStatic(ControllerButton.rb) && MultiPlayerInterface.GetButtonStatic(ControllerButton.a) && MultiPlayerInterface.GetButtonStatic(ControllerButton.x))
        {
            unlockLocked = true;
        }
    }
    public void promptKeyboard(UI bt = null)
    {
        CameoList.inst.startInputCode();
    }
    /// <summary>
    /// Applies the slider change and plays feedback.
    /// </summary>
    public void onSoundSliderChange(Slider bt){
        setSound(bt);
        AudioController.Play("Jump");
	}
    /// <summary>
    /// Cross-fade between sound effects and music, then scaled by 0.75. At 0.8: music 1 × 0.75 =
    /// 0.75, effects (0.2 × 2) × 0.75 = 0.3. At 0.25: effects 0.75, music 0.5 × 0.75 = 0.375. At
    /// exactly 0.5 both are 0.75.
    /// </summary>
    public void setSound(Slider bt)
    {
        Master.stats.settingsStats.SoundBalance = bt.percent;
        float volume1 = 0f;
        float volume2 = 0f;
        if (bt.percent > 0.5f)
        {
            volume2 = 1;
            volume1 = (1 - bt.percent) * 2;
        }
        else if (bt.percent < 0.5f)
        {
            volume1 = 1;
            volume2 = bt.percent * 2;
        }
        else
        {
            volume2 = volume1 = 1;
        }
        volume2 *= 0.75f;
        volume1 *= 0.75f;
        AudioController.SetCategoryVolume("SFXmaster", volume1);
        AudioController.SetCategoryVolume("BGMmaster", volume2);
	}

    /// <summary>
    /// Walking backwards while inserting at the front keeps table order.
    /// </summary>
    void updateShownLevels()
    {
        List<string> shown = new List<string>();
        int i = levels.Length;
        while (i-- > 0)
        {
            shown.Insert(0, levels[i].systemName);
        }
        levelsShown = shown.ToArray();
    }

    /// <summary>
    /// From the second mode selecter this only steps back to the first one and unconfirms the
    /// ghost. From level select it returns to character select: the ghost is removed, demo flags
    /// follow event mode, and input is blocked for 120.
    /// </summary>
    public void GotoCharSelectFromLevel(UI bt = null)
    {
        if (GameModeSelecter.inst.name == "GameModeSelecter2")
        {
            if (PlayerManager.theCompPlayer != null && PlayerManager.theCompPlayer.isGhost)
            {
                PlayerManager.theGhostPlayer.unconfirmMe();
                PlayerManager.theCompPlayer.isConfirmed = false;
            }
            goBackMode();
            return;
        }
        UI.getPage("escToQuit").show(false);
        if (PlayerManager.theCompPlayer != null && PlayerManager.theCompPlayer.isGhost)
        {
            PlayerManager.removePlayer(PlayerManager.theCompPlayer);
        }
        PlayerManager.everyoneCanInteract = true;
        unlockLocked = false;
        demoSessionStats.demoMode = Master.eventMode;
        normalSessionStats.demoMode = Master.eventMode;
        AudioController.Play("UI_Click_Return");
        PuppetMaster.SetUpdate(fuckoff, "fuckoff");
        ControllerPage.inputBlocked = true;
        PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("hidePlayerSelect");
        PuppetMaster.WaitToDo(delegate { ControllerPage.inputBlocked = false; }, 120, "unblockInput");
        UI.getPage("sc_levelSelect").hide(false);
        instantTransition = false;
        UI.getPage("sc_mainMenu").show(false);
        gotoMainScreenT();
        screenGoingTo = 1;
        Master.caller.Call("compileComputersReturn");
    }

    /// <summary>
    /// Runs when level select appears. It restores the random carousel slot after a random level
    /// was played, hides the settings button where settings do not apply, and switches to the demo
    /// or normal session while keeping the chosen mode.
    /// </summary>
    public void onShowLevelSelect(UI page)
    {
        if (random)
        {
            Caroussel2.putRandom();
            random = false;
        }
        if (sessionStats.currentMode == "Collector" || sessionStats.began || sessionStats.demoMode)
        {
            UI.getItem("buttonSettings").SetActive(false);
        }
        else
        {
            UI.getItem("buttonSettings").SetActive(true);
        }
        string mode = sessionStats.currentMode;
        if (sessionStats.demoMode)
        {
            setDemoSessionStats();
        }
        else
        {
            sessionStats = normalSessionStats;
        }
        sessionStats.currentMode = mode;
        PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("hideLevelSelect");
        ControllerPage.inputBlocked = true;
        // Two timers show the level prompt. The first is under "unblockInput" and may be cancelled
        // by other navigation; the second has no tag, so the prompt still appears.
        PuppetMaster.WaitToDo(delegate
        {
            ControllerPage.inputBlocked = false;
            UI.getPage("pressStartLevel").show(false);
        }, 120, "unblockInput");
        PuppetMaster.WaitToDo(delegate
        {
            UI.getPage("pressStartLevel").show(false);
        }, 120);
        Master.caller.Call("hidePillars");
        screenGoingTo = 3;
        moveParallax(-6000);
        CarousselComplement.inst.update();
        UI.getPage("sc_debriefWall").hide(true);
        UI.getPage("sc_debrief").hide(true);
        // With instantTransition the carousel appears at once. Otherwise it appears after 15 so
        // the parallax slide can start first.
        if (instantTransition)
        {
            UI.getPage("caroussel").show(true);
        }
        else
        {
            PuppetMaster.WaitToDo(delegate { UI.getPage("caroussel").show(false); }, 15);
        }
        // Hold-B quitting is available from level select only in a session already under way
        // outside Collector.
        if (sessionStats.began && sessionStats.currentMode != "Collector")
        {
            PuppetMaster.SetUpdate(isitPressingBbegin, "holdB itch");
        }
        else
        {
            PuppetMaster.SetUpdate(null, "holdB itch");
        }
    }

    /// <summary>
    /// Switches to the demo session and forces its short-match settings: one match, 3000 points, no
    /// head-hunter, powerup frequency 2, AI difficulty 0.
    /// </summary>
    void setDemoSessionStats()
    {
        sessionStats = demoSessionStats;
        sessionStats.numMatchesToWin = 1;
        sessionStats.numMatchesToWinBomb = 1;
        sessionStats.numPointsToGet = 3000;
        sessionStats.headHunter = false;
        sessionStats.powerupFrequency = 2;
        sessionStats.aiDifficulty = 0;
    }

    /// <summary>
    /// Runs when mode select appears. It moves the parallax to the mode position and clears debrief
    /// pages and the second selecter.
    /// </summary>
    public void onShowGameMode(UI page)
    {
        PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("hideLevelSelect");
        screenGoingTo = 2;
        moveParallax(-4000);
        UI.getPage("GameModeSelecter2").hide(true);
        UI.getPage("sc_debriefWall").hide(true);
        UI.getPage("sc_debrief").hide(true);
    }

    /// <summary>
    /// Moves the interface to x = to. Instant mode snaps it and activates the characters at once.
    /// Otherwise input is blocked, freed after 130, and the 2.1 s slide clears inputBlocked2
    /// through activateTotos when it completes.
    /// </summary>
    public void moveParallax(float to)
    {
        Master.caller.Call("transitBeginExit");
        Master.caller.Call("transitBeginEnter");
        if (instantTransition)
        {
            mainInterface.position = new Vector3(to, 0, 0);
            activateTotos();
        }
        else
        {
            ControllerPage.inputBlocked = true;
            ControllerPage.inputBlocked2 = true;
            PuppetMaster.WaitToDo(delegate { ControllerPage.inputBlocked = false; }, 130, "unblockInput");
            PuppetMaster.getStaticPuppet(ActiveState.Interface).Tween(mainInterface, 2.1f, new TweenParms().Prop("position", new Vector3(to, 0, 0)).Ease(EaseType.EaseInOutBack, 0.7f).OnComplete(activateTotos), "parallax");
        }
    }

    /// <summary>
    /// Hides the carousel, fires the exit transition and removes the hold-B watcher.
    /// </summary>
    public void onHideLevelSelect(UI page)
    {
        UI.getPage("caroussel").hide(false);
        Master.caller.Call("transitBeginExit");
        UI.getPage("caroussel").hide(instantTransition);
        PuppetMaster.SetUpdate(null, "holdB itch");
    }

    /// <summary>
    /// Runs behind the transition into a match: per-match counters and targets are reset. A
    /// "random" selection is turned into a real level first and the random flag is set, so
    /// onShowLevelSelect puts the carousel back on random afterwards.
    /// </summary>
    void beginGameplayT()
    {
        OrbMaybe.numOrbs = 0;
        firstTimeGoat = true;
        Master.caller.Call("transitEndExit");
        MainChar.topPlayerSkillzPts = 0;
        TargetChallengeMode.instance.reset();
        UI.getPage("sc_pause").hide(true);
        UI.getPage("sc_mainMenu").hide(false);
        if (Caroussel2.currentlySelectedLevel.systemName == "random")
        {
            Caroussel2.chooseRandom();
            random = true;
        }
        startLevel(Caroussel2.currentlySelectedLevel.systemName);
        UI.getPage("hud").show(false);
        instantTransition = true;
        UI.getPage("MainInterfaceParallax").hide(false);
        UI.getPage("sc_levelSelect").hide(true);
        UI.getPage("sc_confirmQuit").hide(false);
        PuppetMaster.SetUpdate(null, "holdB itch");
    }

    /// <summary>
    /// A roster change marks a new game. The select sound plays unless the add is instant or in
    /// attract mode.
    /// </summary>
    public void addPlayer(int player, bool instant = false)
    {
        newGame = true;
        if (!instant && !sessionStats.attractMode)
        {
            AudioController.PlayWithController("ui_select", player);
        }
        if (PlayerManager.numHumanPlayers > 0)
        {
            UI.getPage("pressStartChars").show(false);
        }
    }

    /// <summary>
    /// The deselect sound is skipped for computer players and in attract mode, and any exception
    /// from playing it is swallowed.
    /// </summary>
    public void removePlayer(int player, bool instant = false, bool CPU = false)
    {
        newGame = true;
        sessionStats.newSession(false);
        if (!CPU && !sessionStats.attractMode)
        {
            try
            {
                AudioController.PlayWithController("ui_deselect", player);
            }
            catch
            {
            }
        }
        if (PlayerManager.numHumanPlayers == 0)
        {
            UI.getPage("pressStartChars").hide(false);
        }
    }

    public void beginGameplayForReal()
    {
        GameMaster.beginGameplay();
    }
	
	private void cantAccessLevel(){
		Master.caller.Call("flashMyAwesomeSelectedThumb");
	}

	/// <summary>
	/// Music starts after 20 in Play state. The volcano level uses the intro track except in Target
	/// Challenge.
	/// </summary>
	public static void playGameMusic(){
		PuppetMaster.WaitToDo(delegate
        {
            if (currentInfo.systemName == "level_06_volcano" && sessionStats.currentMode != "Collector")
            {
                AudioController.PlayMusic("gameplayIntro");
            }
            else
            {
                AudioController.PlayMusic("gameplay");
            }
		},20, ActiveState.Play);
	}

    /// <summary>
    /// The main screen is reached behind a transition while menu music restarts.
    /// </summary>
    public void gotoMainScreen(UI bt)
    {
        UI.transitTo(gotoMainScreenT);
        AudioController.PlayMusic("menu");
    }
	/// <summary>
	/// Shows the main and character screen: the bumper check is re-armed, teams and session are
	/// reset, and the splash hides after 120. The join prompt is shown only if humans are already
	/// in. It then slides the parallax to -2000.
	/// </summary>
	void gotoMainScreenT(){
        unlockLocked = false;
        PuppetMaster.SetUpdate(fuckoff, "fuckoff");
		UI.getPage ("MainInterfaceParallax").show(false);
        UI.getPage("sc_debriefWall").hide(true);
        UI.getPage("DarkBG").hide(true);
		UI.getPage ("sc_pause").hide(true);
		UI.getPage ("sc_mainMenu").show (false);

		PlayerManager.wipeTeams ();
		FPI.sessionStats.newSession(false);
        UI.getPage("pressStartChars").hide(true);
        PuppetMaster.WaitToDo(delegate {
            UI.getPage("sc_splash").hide(false);
            UI.getPage("pop_introToto").hide(true);
            if (PlayerManager.numHumanPlayers > 0)
            {
                UI.getPage("pressStartChars").show(false);
            } }, 120);
		screenGoingTo = 1;
        createAFloatingGoatUI();
        moveParallax(-2000);
	}

    /// <summary>
    /// Only one floating goat is spawned. It is parked off-screen under the interface and the
    /// static flag keeps further calls from adding another.
    /// </summary>
    public void createAFloatingGoatUI()
    {
        if (!isThereAFloatingGoat)
        {
            GameObject t = Pooled.instantiate("FloatingGoatUI");
            t.transform.parent = UI.getItem("MainInterfaceParallax").transform;
            t.GetComponent<BallonGoat>().timeToMoveIn();
            t.transform.position = new Vector3(-1000, -1000, -1000);
            isThereAFloatingGoat = true;
        }
    }
    /// <summary>
    /// Called when a parallax move finishes: secondary input is unblocked and listeners are told to
    /// finish the transition and activate the characters.
    /// </summary>
    void activateTotos()
    {
        ControllerPage.inputBlocked2 = false;
        Master.caller.Call("transitEndExit");
		Master.caller.Call("ActivateTotos");
	}
	public void resetSave(UI bt){
        Master.resetSave();
	}
	public void quit(UI bt){
        Application.Quit();
	}

	/// <summary>
	/// Ends a failed run by going straight to the debrief page.
	/// </summary>
	public void onFailure(){ 
		compileGameStats ();
		showDied ();
	}
	void compileGameStats(){
		
	}

    /// <summary>
    /// Leaves gameplay for level select. It blocks secondary input for 60, and after 40 under
    /// "quitGameplay" it restarts menu music, frees input and shows any queued unlocks.
    /// </summary>
    public void quitGameplay(UI bt = null)
    {
        if (!sessionStats.demoMode)
        {
            UI.getPage("pressToSettings").show(false);
            Debug.Log("showPressToSettings");
        }
        instantTransition = true;
        GameMaster.endGameplay(true);
        UI.getPage("sc_debrief").hide(true);
        PuppetMaster.WaitToDo(gotoLevelSelect, 1);
        ControllerPage.inputBlocked2 = true;
        PuppetMaster.WaitToDo(delegate { ControllerPage.inputBlocked2 = false; }, 60);  
        AudioController.PauseMusic(0);
        PuppetMaster.WaitToDo(delegate { 
			AudioController.PlayMusic("menu");
			ControllerPage.inputBlocked = false;

            PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("unblockInput");
            showUnlocksMaybe();
		},40,"quitGameplay");
        UI.getPage("pop_hiScore").hide(true);
    }

    /// <summary>
    /// Rebuilds level select after gameplay and selects the current carousel item again. Token
    /// display waits 2 under "showTokens".
    /// </summary>
    void gotoLevelSelect()
    {
        createAFloatingGoatUI();
        UI.getPage("sc_debriefWall").hide(true);
        UI.undarken(true);
        UI.getPage("MainInterfaceParallax").show(false);
        UI.getPage("sc_pause").hide(false);
        UI.getPage("pop_go").hide(true);
        PuppetMaster.WaitToDo(delegate
        {
            Master.caller.Call("showTotosTokens");
        }, 2, "showTokens");
        UI.getPage("sc_levelSelect").show(false);
        GameMaster.caller.Call("KillToiLaCodedBeast");
        UI.getPage("sc_mainMenu").hide(false);
        Caroussel2.instance.SelectNew(Caroussel2.currentlySelected, true);

        screenGoingTo = 3;
    }

    /// <summary>
    /// Leaves gameplay for the main screen with the menu music and input restored after 40.
    /// </summary>
    void gotoMainScreenT2()
    {
        UI.getPage("sc_debriefWall").hide(true);
        AudioController.PauseMusic(0);
        PuppetMaster.WaitToDo(delegate
        {
            AudioController.PlayMusic("menu");
            ControllerPage.inputBlocked = false;
            PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("unblockInput");
        }, 40);
        GameMaster.endGameplay(true);
        UI.getPage("sc_debrief").hide(true);
        UI.getPage("hud").hide(false);
        gotoMainScreenT();

    }

    void gotoMainPageT()
    {
        GameMaster.endGameplay(true);
        UI.getPage("sc_debrief").hide(true);
        UI.getPage("hud").hide(false);
        UI.getPage("sc_debriefWall").hide(true);
    }

	/// <summary>
	/// Hides the HUD group and shows the debrief.
	/// </summary>
	internal void showDied(){
		UI.hideGroup("hud");
		decideNextDebriefScreen();
	}

	public void hideParent(UI bt){
		UI.hideParent (bt.gameObject);
	}
	public void closeMe(UI bt){
		bt.GetComponent<Page> ().hide (false);
	}
	
	public void closeSettingsIfInterface(UI bt){
		closeMe(bt);
	}
	private void GAtrackLanguage(){

		if(lastLanguage != Master.stats.settingsStats.language){
        }
	}
	
	public void closeSettingsIfPause(UI bt){
		if(PuppetMaster.gameState == ActiveState.Pause)
        {
			closeMe(bt);
		}
	}
    public void ingamePopupAppear(UI bt = null)
    {
        GameMaster.gameState = ActiveState.PauseAlternative;
    }
    public void ingamePopupDisappear(UI bt = null)
    {
        GameMaster.gameState = ActiveState.Play;
    }

    public void pause(UI bt)
    {
        GameMaster.askPause();
    }
    public void resume(UI bt)
    {
        GameMaster.askResume();
    }
    public void decideNextDebriefScreen()
    {
            normalDebrief();
    }

    private void normalDebrief()
    {
        UI.getPage("sc_debrief").show(false);
    }

    /// <summary>
    /// Target Challenge debrief: it resets the column below its rest height, stores a new best
    /// score and, if there is one, asks Steam for the level leaderboard. It then sets lastStep to
    /// the medal already held from the saved best and waits for "allEntered" to start the climb.
    /// </summary>
    internal void showDebriefCollector()
    {
        newHiScore = false;
        // Runs on the active session before any of the debrief pages are shown.
        FPI.sessionStats.stealingCross--;
        FPI.sessionStats.magnets--;
        highScoreDebrief = true;
        resetAttract();
        pitch = 0.74f;
        UI.getPage("pressStart2Collector").hide(true);
        Master.caller.Call("undoColumns");
        UI.getPage("sc_debriefCollector").show(false);
        bestScore = PlayerManager.teams[0].ingamePoints;
        DebriefColumnCollector column = DebriefColumnCollector.instance;
        Vector3 pos = column.transform.position;
        pos.y = -1021;
        column.transform.position = pos;
        column.gameObject.SetActive(true);
        column.reset();
        debriefToken = UI.getPage("sc_debriefCollector").transform.FindChild("writings/token").GetComponent<tk2dSprite>();
        tk2dTextMesh numPoints = UI.getPage("sc_debriefCollector").transform.FindChild("writings/points").GetComponent<tk2dTextMesh>();
        numPoints.text = UI.spacify(0) + "pts";
        hiScr = FPI.currentInfo.myStat().bestScore;
        if (bestScore > hiScr)
        {
            FPI.currentInfo.myStat().bestScore = bestScore;
            // The leaderboard name is "Target Challenge - " plus the shown level name.
            // onLoadedLeaderboard strips those 19 characters to find the level again.
            leaderboardResult.Set(SteamUserStats.FindLeaderboard("Target Challenge - "+FPI.currentInfo.shownName), onLoadedLeaderboard);
            newHiScore = true;
        }
        medalChart = currentInfo.medalScores;
        lastStep = medalChart.Length - 1;
        // The loop tests the old value and then indexes with the new one, so thresholds 2, 1 and 0
        // are checked and lastStep ends between -1 and 2. With thresholds 4500/12000/19000/25000
        // and a best of 13000 it stops at 1. A best under 4500 gives -1.
        while (lastStep-- > 0)
        {
            if (hiScr >= medalChart[lastStep])
            {
                break;
            }
        }
        currentShown = 0;
        Master.caller.Listen("allEntered", onAllEnteredCollector);
        debriefing = true;

        // The token sprite starts at the medal already held, so only new medals animate.
        changeDebriefToken(lastStep, true);
        Master.caller.Call("updateParts", lastStep.ToString());

        UI.getPage("sc_debriefCollector").transform.FindChild("writings").SendMessage("onShow",false);
    }
    /// <summary>
    /// Uploads the stored best for the level named in the leaderboard with the keep-best method.
    /// The name is mapped back through shownNameToSystemName. Nothing happens on an IO failure.
    /// </summary>
    void onLoadedLeaderboard(LeaderboardFindResult_t param, bool bIOFailure)
    {
        if (!bIOFailure)
        {
            string leadboardName = SteamUserStats.GetLeaderboardName(param.m_hSteamLeaderboard);
            leadboardName = leadboardName.Substring(19);
            leadboardName = LevelInfo.shownNameToSystemName[leadboardName];
            LevelInfo myInfo = Caroussel2.inf(leadboardName);
            SteamUserStats.UploadLeaderboardScore(param.m_hSteamLeaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, myInfo.myStat().bestScore, null, 0);
        }
    }
 
    /// <summary>
    /// The listener is removed first so that a later "allEntered" does not restart the climb. The
    /// column then rises to its rest height of -900 and the score climb starts after 60.
    /// </summary>
    void onAllEnteredCollector()
    {
        Master.caller.CancelListen("allEntered", onAllEnteredCollector);
        DebriefColumnCollector column = DebriefColumnCollector.instance;
        Vector3 pos = column.transform.position;
        pos.y = -900;
        PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(column.transform, 0.88f, new TweenParms().Prop("position", pos).Ease(EaseType.EaseOutCubic), "column");
        PuppetMaster.WaitToDo(delegate { onAllEnteredCollector2(); }, 60, "allEntered2");
    }
    /// <summary>
    /// Raises the column to the height matching bestScore, or drops it 250 when the score is 0.
    /// </summary>
    void onAllEnteredCollector2()
    {
        DebriefColumn section = DebriefColumnCollector.instance;
        if (bestScore == 0)
        {
            PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(section.transform, 1.3f, new TweenParms().Prop("position", new Vector3(section.transform.position.x, section.transform.position.y - 250, section.transform.position.z)).Ease(EaseType.EaseInBack).OnUpdate(updateDebriefCollector).OnComplete(finishRaiseCollector), "debriefTween2");
        }
        else
        {
            // Climb time is 2 plus 2 × the fraction of the top threshold reached, plus 1 above it.
            // With 15000 against a top of 25000 that is 2 + 2 × 0.6 = 3.2.
            float timeToTween = 2 + 2 * Mathf.Min(1, (float)bestScore / medalChart[3]);
            if (bestScore > medalChart[3])
            {
                timeToTween++;
            }
            // Finds the first threshold above the score: iter becomes one past the highest
            // threshold exceeded, or -1 when none is exceeded.
            int iter = medalChart.Length;
            while ((iter = iter - 1) >= 0)
            {
                if (bestScore > medalChart[iter])
                {
                    iter++;
                    break;
                }
            }

            float percentNumber = (bestScore - (iter > 0 ? medalChart[iter - 1] : 0));
            float deltaScore, deltaHeight;
            // Above the top threshold, every 1000 extra points adds 100 height. The Min below caps
            // the result at medalHeights[4] + 20.
            if (iter >= medalChart.Length)
            {
                deltaScore = 1000;
                deltaHeight = 100;
            }
            else
            {
                deltaScore = medalChart[Mathf.Max(iter, 0)] - (iter > 0 ? medalChart[iter - 1] : 0);
                deltaHeight = medalHeights[Mathf.Max(iter + 1, 1)] - medalHeights[iter > 0 ? iter : 0];
            }

            // Worked with thresholds 4500/12000/19000/25000 and 15000 points: iter is 2, the
            // segment is 7000 points, 3000 of them are reached, and the heights -534 to -393 span
            // 141. That adds 60.4 to give about -473.6.
            float percentHeight = (percentNumber / deltaScore * deltaHeight);

            heightVal = Mathf.Min(medalHeights[Mathf.Max(iter, 0)] + percentHeight, medalHeights[4] + 20);

            PuppetMaster.WaitToDo(delegate
            {
                section.GetComponentInChildren<ShakerPuppet>().shake(-1, 0, 0, 10, 0.8f);
                PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(section.GetComponentInChildren<ShakerPuppet>(), timeToTween, new TweenParms().Prop("intensityX", 0.6f).Prop("vibrationsPerSecond", 8), "shakeUpdateStats");

            }, 17, "beginDebrief");
            PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(section.transform, timeToTween, new TweenParms().Prop("position", new Vector3(section.transform.position.x, heightVal, section.transform.position.z)).Ease(EaseType.EaseOutSine).OnUpdate(updateDebriefCollector).Delay(0.3f).OnComplete(finishRaiseCollector), "debriefTween2");
        }
    }

    /// <summary>
    /// Shows the exact final score, stops the shake (its tween exists only for a score above 0),
    /// shocks the column and closes the debrief through FinalScore. Below the first threshold it
    /// signals "loseStance".
    /// </summary>
    void finishRaiseCollector()
    {
        PuppetMaster.WaitToDo(delegate
        {
            tk2dTextMesh numPoints = UI.getPage("sc_debriefCollector").transform.FindChild("writings/points").GetComponent<tk2dTextMesh>();
            DebriefColumn column = DebriefColumnCollector.instance;
            numPoints.text = UI.spacify(bestScore);
            if (bestScore > 0)
            {
                PuppetMaster.getStaticPuppet(ActiveState.Generic).GetTween("shakeUpdateStats").Kill();
            }
            column.GetComponentInChildren<ShakerPuppet>().stopShake();
            column.GetComponentInChildren<ShakerPuppet>().shock(15, 0.4f, 2f, 8, 0.5f);
            FinalScore(bestScore);
            if (bestScore < medalChart[0])
            {
                Master.caller.Call("loseStance");
            }
        },1);
    }
    /// <summary>
    /// Update callback of the climb tween: turns the column height back into a displayed score and
    /// announces a medal when a new threshold height is crossed.
    /// </summary>
    void updateDebriefCollector()
    {
        DebriefColumn column = DebriefColumnCollector.instance;
        float yPos = column.transform.position.y;
        int iter = medalHeights.Length;
        // Finds the height segment the column is in: the highest index from 4 down to 1 whose
        // height is below the column, or 0 if none is.
        while ((iter = iter - 1) > 0)
        {
            if (yPos > medalHeights[iter])
            {
                break;
            }
        }
        float percentHeight = (((iter >= medalHeights.Length - 1) ? (heightVal) : (Mathf.Min(heightVal, medalHeights[iter + 1]))) - medalHeights[iter]);
        float percentage = (yPos - medalHeights[iter]) / percentHeight;
        // Height segment k corresponds to score segment k-1, because medalHeights has one extra
        // resting entry at the bottom.
        --iter;
        float scoreDelta = (((iter) >= medalChart.Length - 1) ? (bestScore) : (Mathf.Min(bestScore, medalChart[iter + 1]))) - ((iter < 0) ? (0) : (medalChart[iter]));
        float scoreCurr = (iter < 0 ? 0 : medalChart[iter]) + percentage * scoreDelta;
        tk2dTextMesh numPoints = UI.getPage("sc_debriefCollector").transform.FindChild("writings/points").GetComponent<tk2dTextMesh>();
        numPoints.text = UI.spacify((int)Mathf.Min(scoreCurr, bestScore));
        int w = medalChart.Length;
        // w is the highest medal index whose height the column has reached. At y -500, index 1 is
        // the first whose height (-534) is at or below it.
        while (w-- > 0)
        {
            Vector3 vv = column.transform.position;
            if (vv.y >= medalHeights[w + 1])
            {
                break;
            }
        }
        // Only a medal above the one already held triggers the announcement, and the text snaps to
        // that threshold.
        if (w > lastStep)
        {
            lastStep = w;

            numPoints.text = UI.spacify(medalChart[w]);
            showMedalAcquire(w);
        }
        // The check is on the old value, and after a reset to 4 the sound plays on every sixth
        // callback.
        if (loopTime-- < 0)
        {
            loopTime = 4;
            AudioObject ao = AudioController.Play("ui_debriefcalc");
            if (ao != null)
            {
                ao.pitch = pitch;
            }
            pitch += 0.015f;
        }
        checkIfHiScore((int)scoreCurr);
    }

    /// <summary>
    /// Shows the high-score pop once, only when a previous best existed and the displayed score
    /// passes it.
    /// </summary>
    private void checkIfHiScore(int p)
    {
        if (p > hiScr && this.newHiScore && hiScr != 0)
        {
            newHiScore = false;
            UI.getPage("pop_hiScore").show(false);
        }
        
    }

    /// <summary>
    /// The top medal (index 3) pauses the climb and launches the rocket sequence. A lower medal
    /// counts a token part (and a full token at index 2), pauses the climb, waits once for
    /// "updateTargetToken" to change the sprite, and resumes after 80.
    /// </summary>
    void showMedalAcquire(int medalLevel)
    {
        if (medalLevel == 3)
        {
            suspendClimb();
            PuppetMaster.WaitToDo(delegate { Master.caller.Call("unite", medalLevel.ToString()); }, 30);
            PuppetMaster.WaitToDo(igniteRocket2, 60);
        }
        else
        {
            MissionMaster.incrementMission("tokenPartGained", 1);
            if (medalLevel == 2)
            {
                MissionMaster.incrementMission("fullToken", 1);
            }
            suspendClimb();
            Master.caller.Call("unite", medalLevel.ToString());
            Master.caller.Listen("updateTargetToken", changeDebriefToken0);
            PuppetMaster.WaitToDo(continueClimb, 80);
        }
        AudioController.Play("ui_practicedebrief_part" + (medalLevel + 1) + "_000");
    }
    /// <summary>
    /// Rocket finish: the display starts from the top threshold and both the column (1200 higher)
    /// and currentShown are tweened over 6 s after a 1.5 s delay. finishRaiseCollector runs when
    /// the count reaches bestScore.
    /// </summary>
    void igniteRocket2()
    {
        currentShown = medalChart[3];
        DebriefColumnCollector column = DebriefColumnCollector.instance;
        PuppetMaster.WaitToDo(delegate{
            shaker.shake(310, 1, 1, 8, 0.8f);
            GameMaster.camShaker.shake(310, 1, 1, 8, 0.8f);
        },80);
        column.GetComponentInChildren<ShakerPuppet>().shake(-1, 0, 0, 10, 0.8f);
        column.GetComponentInChildren<ShakerPuppet>().shock(30,4, 1, 10, 0.5f);
        PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(column.GetComponentInChildren<ShakerPuppet>(), 1.5f, new TweenParms().Prop("intensityX", 1f).Prop("intensityY", 1f).Prop("vibrationsPerSecond", 8), "shakeUpdateStats");
        PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(column.GetComponentInChildren<ShakerPuppet>(), 0.5f, new TweenParms().Prop("intensityX", 0.6f).Prop("intensityY", 0).Delay(1.5f).Prop("vibrationsPerSecond", 8), "shakeUpdateStats2");
        PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(column.transform, 6, new TweenParms().Prop("position", column.transform.position + new Vector3(0, 1200)).Delay(1.5f).Ease(EaseType.EaseInQuart), "raiseRocket");
        PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(this, 6, new TweenParms().Prop("currentShown", bestScore).Delay(1.5f).Ease(EaseType.EaseInQuart).OnUpdate(continueDisplayOnPropel).OnComplete(finishRaiseCollector), "raisePoints");
        PuppetMaster.WaitToDo(delegate { column.propel(); }, 90);
    }

    /// <summary>
    /// Shows the tweened count, capped at bestScore, and checks for the high-score pop.
    /// </summary>
    void continueDisplayOnPropel(TweenEvent p_callbackData)
    {
        tk2dTextMesh numPoints = UI.getPage("sc_debriefCollector").transform.FindChild("writings/points").GetComponent<tk2dTextMesh>();
        numPoints.text = UI.spacify(Mathf.Min(currentShown, bestScore));
        checkIfHiScore(currentShown);
    }

    /// <summary>
    /// Updates the token once and then removes its listener, so each medal consumes a single
    /// "updateTargetToken".
    /// </summary>
    void changeDebriefToken0(string medalLevel)
    {
        changeDebriefToken(int.Parse(medalLevel), false);
        Master.caller.CancelListen("updateTargetToken", changeDebriefToken0);
    }

    /// <summary>
    /// The sprite name uses medal index + 1, so index -1 gives the "_000" token and index 3 gives
    /// "_004".
    /// </summary>
    void changeDebriefToken(int medalLevel, bool instant)
    {
        debriefToken.SetSprite("debrief_token_" + currentInfo.systemName+"_00"+(medalLevel+1));
    }
    /// <summary>
    /// Pauses the climb tweens and the pending "beginDebrief" shake and gives a short shock.
    /// continueClimb reverses each of these by the same tags.
    /// </summary>
    void suspendClimb()
    {
        Tweener t = PuppetMaster.getStaticPuppet(ActiveState.Generic).GetTween("shakeUpdateStats");
        if (t != null)
            t.Pause();
        t = PuppetMaster.getStaticPuppet(ActiveState.Generic).GetTween("debriefTween");
        if (t != null)
            t.Pause();
        t = PuppetMaster.getStaticPuppet(ActiveState.Generic).GetTween("debriefTween2");
        if (t != null)
            t.Pause();
        PuppetMaster.getStaticPuppet(ActiveState.Generic).SuspendWaitToDo("beginDebrief");
        DebriefColumnCollector.instance.GetComponentInChildren<ShakerPuppet>().pause();
        DebriefColumnCollector bt = DebriefColumnCollector.instance;
        bt.GetComponentInChildren<ShakerPuppet>().shock(15, 1, 5, 8, 0.5f);
    }

    void continueClimb()
    {
        Tweener t = PuppetMaster.getStaticPuppet(ActiveState.Generic).GetTween("shakeUpdateStats");
        if (t != null)
            t.Play();
        t = PuppetMaster.getStaticPuppet(ActiveState.Generic).GetTween("debriefTween");
        if (t != null)
            t.Play();
        t = PuppetMaster.getStaticPuppet(ActiveState.Generic).GetTween("debriefTween2");
        if (t != null)
            t.Play();
        PuppetMaster.getStaticPuppet(ActiveState.Generic).ResumeWaitToDo("beginDebrief");

        DebriefColumnCollector.instance.GetComponentInChildren<ShakerPuppet>().resume();
    }
    /// <summary>
    /// Team debrief setup: pauses music, shows the cameo gauge when a random cameo can still be
    /// unlocked, resets each team's column and collects the score range. The climb starts when
    /// "allEntered" fires.
    /// </summary>
    internal void showDebrief()
    {
       

        AudioController.PauseMusic(0); 
		newHiScore = false;
		FPI.sessionStats.stealingCross--;
		FPI.sessionStats.magnets--;
		pitch = 0.74f;
		UI.getPage("pressStart2").hide(true);
        Master.caller.Call("undoColumns");
        UI.getPage("sc_debrief").show(false);
        if (!FPI.sessionStats.demoMode && CameoCollection.inst.hasRandomCameoToUnlock()  && !sessionStats.attractMode  && !Master.early)
        {
            ((NextCameoUnlockGauge)NextCameoUnlockGauge.inst).GetComponent<Page>().show(false);
        }
		// Starting values that any real score replaces.
		bestScore = 0;
		worstScore = 1000000;
		List<Team> ts = PlayerManager.teams;
		int id = ts.Count;
		while(id-->0){
			Team t = ts[id];
			// Each team is shown through its first player's column, found by player number - 1.
			PlayerInfo p = t.players[0];
			DebriefColumn column = UIToto.totos[p.player-1].column;
			column.gameObject.SetActive(true);
			column.myTeam = t;
			column.reset();

			tk2dTextMesh numPoints = column.columnWriting.FindChild("points").GetComponent<tk2dTextMesh>();
			numPoints.font = p.mChar.myFont;
			numPoints.text = UI.spacify(0)+"pts";
			numPoints.Commit();
			bestScore = Mathf.Max(t.ingamePoints, bestScore);
			worstScore = Mathf.Min(t.ingamePoints, worstScore);

		}
		// With scores 2400, 1800 and 900 against a 3000 target, best is 2400 and worst is 900 ×
		// 0.75 = 675.
		bestScore = Mathf.Min(bestScore, sessionStats.numPointsToGet);
		worstScore = (int)(worstScore*0.75f);
		currentShown = 0;
		Master.caller.Listen("allEntered", onAllEntered);
        debriefing = true;

        resetAttract();
    }

    /// <summary>
    /// The listener is removed before the ranks and climb start 60 later, so the climb is started
    /// once.
    /// </summary>
    void onAllEntered()
    {
        Master.caller.CancelListen("allEntered", onAllEntered);
        PuppetMaster.WaitToDo(onAllEntered2, 60, "allEntered2");
    }
    void onAllEntered2()
    {
        bool random;
        PlayerManager.ScorePointsRanks(out random, true);
        // starting from 1 instead of 0 so it won't get the cascading effect on tweens
        interfacePuppetMaster.Tween (this, 3, new TweenParms().Prop ("currentShown", bestScore+1).Ease (EaseType.EaseOutSine).Delay (0.32f).OnUpdate (updateDebrief), "debriefTween");
		for (int i = 0; i < PlayerManager.teams.Count; i++) {
		 
				Team team = PlayerManager.teams[i];
				PlayerInfo p = team.players[0];
            DebriefColumn section = UIToto.totos[p.player - 1].column;
				section.alreadyFinishedPoints = false;
				section.GetComponentInChildren<Puppet>().WaitToDo(delegate { 
					section.GetComponentInChildren<ShakerPuppet>().shake(-1, 0, 0, 10, 0.8f);
					section.GetComponentInChildren<Puppet>().Tween(section.GetComponentInChildren<ShakerPuppet>(), 3f, new TweenParms().Prop("intensityX", 0.6f).Prop("vibrationsPerSecond", 8), "shakeUpdateStats");
				}, 16);
				
				// Position within the score range. With the numbers above, 1800 gives (1800 - 675)
				// / (2400 - 675) ≈ 0.652.
				float percent = ((float)Mathf.Min(team.ingamePoints, sessionStats.numPointsToGet) - worstScore) / (bestScore - worstScore);

				// Maps that fraction onto heights -790 to -480. 0.652 gives about -588, and the
				// best team reaches -480.
				float heightVal = -790 + percent * (1100 - 790);
				// Climb time scales with the team's share of the best score, so 1800 of 2400 takes
				// 2.25 s and the best team takes 3 s.
				interfacePuppetMaster.Tween (section.transform, 3f*((float)Mathf.Min(team.ingamePoints,sessionStats.numPointsToGet)/(float)bestScore), new TweenParms ().Prop ("position", new Vector3 (section.transform.position.x, heightVal, section.transform.position.z)).Ease (EaseType.EaseOutSine).Delay(0.3f), p.player + "debriefTween");
		}
    }
    /// <summary>
    /// Update callback of the currentShown tween: sets each column's text, finishes columns whose
    /// value has been reached, and feeds the cameo gauge.
    /// </summary>
    void updateDebrief(TweenEvent p_callbackData)
    {
        int yy = PlayerManager.teams.Count;
        int rr = 0;
        while (yy-- > 0)
        {
            Team team = PlayerManager.teams[yy];
            PlayerInfo p = team.players[0];
            DebriefColumn column = UIToto.totos[p.player - 1].column;
            Vector3 vv = column.transform.position;
            tk2dTextMesh numPoints = column.columnWriting.FindChild("points").GetComponent<tk2dTextMesh>();
            bool ss = PlayerManager.bestScoreTeam == team;
            int ppp = Mathf.Min(team.ingamePoints, sessionStats.numPointsToGet);
            // A team tied with the best score but not chosen as best is shown one point lower, so
            // only the chosen team finishes on the final value and triggers Winner.
            if (!ss && ppp == bestScore)
            {
                --ppp;
            }
            // Points shown so far, weighted by team size, are summed for the cameo gauge.
            rr += Mathf.Min(currentShown, ppp) * team.players.Count;
			numPoints.text = UI.spacify(Mathf.Min(currentShown, ppp))+"pts";
            column.transform.position = vv;
            // alreadyFinishedPoints makes the finish effects run once per column even though the
            // tween continues past its value.
            if (currentShown >= ppp && !column.alreadyFinishedPoints)
            {

                column.alreadyFinishedPoints = true;
                column.GetComponentInChildren<Puppet>().GetTween("shakeUpdateStats").Kill();
                column.GetComponentInChildren<ShakerPuppet>().stopShake();
                column.GetComponentInChildren<ShakerPuppet>().shock(15, 0.4f, 2f, 8, 0.5f);

                // The point text jumps to double size and eases back to normal over 0.33 s.
                column.columnWriting.FindChild("points").transform.localScale = new Vector3(2,2,1);
                PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(column.columnWriting.FindChild("points").transform, 0.33f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutSine), "tweenForPoints" + p.player);

                if (ss)
                {
                    if (FPI.sessionStats.currentMode != "Collector")
                    {
                        Winner(UIToto.totos[p.player - 1]);
                    }
                    else
                    {
                        FinalScore(team.ingamePoints);
                    }
                }
                else
                {
                    AudioController.Play("TotalPoints2");
                }
            }
            numPoints.Commit();
		 
        }
        if (!sessionStats.demoMode && CameoCollection.inst.hasRandomCameoToUnlock() && !sessionStats.attractMode  && !Master.early)
        {
            NextCameoUnlockGauge.inst.update(rr);
        }
        // After a reset to 3 the tick plays on every fifth callback. The pitch still rises in
        // Explosive Goat, where the tick is muted.
        if (loopTime-- < 0)
        {
            loopTime = 3;
		
            if (FPI.sessionStats.currentMode != "Explosive Goat")
            {
                AudioObject ao = AudioController.Play("ui_debriefcalc");
		
                if (ao != null)
                {
                    ao.pitch = pitch;
                }
            }
            pitch += 0.015f;
        }
    }


	/// <summary>
	/// Loads the saved stats again.
	/// </summary>
	public void saveTest(UI page){
		StatsCentral.load();
	}
	
	/// <summary>
	/// Starts a match from level select. Only a human press counts, and a locked level is refused
	/// unless Master.early is set. In event mode outside demo, one match to win makes it a mini
	/// tournament and more makes it the final. The match begins 30 later with input blocked.
	/// </summary>
	public void BeginGameFromMainScreen(UI page){

        if (!PlayerManager.isHumanPlayer(MultiPlayerInterface.whichPlayerPressed) )
        {
            return;
        }
        if (!Master.stats.progressionStats.unlockKeys.Contains(currentInfo.key) && currentInfo.key != string.Empty && !Master.early)
        {
            return;
        }
        bTime = 0;
        UI.getPage("sc_confirmQuit").hide(false);
        AudioController.PauseMusic(0); 
        Master.caller.Call("transitBeginExit");
            
        // A new unlock queue starts with each match.
        FPI.unlockShow = new List<string>();
        Master.caller.Call("flashMyAwesomeSelectedThumb");

        AudioController.Play("Percussion_Stinger");
        if (Master.eventMode && !sessionStats.demoMode)
        {
            int numerazo;
            // The match count that decides mini or final depends on the mode: head-hunter
            // explosive, normal explosive, or classic.
            if (FPI.sessionStats.currentMode.Contains("Explosive"))
            {
                if (sessionStats.headHunter)
                {
                    numerazo = FPI.sessionStats.numMatchesToWinBombHeadHunt;
                }
                else
                {
                    numerazo = FPI.sessionStats.numMatchesToWinBomb;
                }
            }
            else
            {
                numerazo = FPI.sessionStats.numMatchesToWin;
            }
            if (numerazo == 1)
            {
                sessionStats.eventTournamentMini = true;
                sessionStats.eventTournamentFinal = false;
                UI.getPage("tournamentFinal").hide(true);
            }
            else
            {
                sessionStats.eventTournamentMini = false;
                UI.getPage("tournamentMini").hide(true);
                sessionStats.eventTournamentFinal = true;
            }
        }
        else
        {
            sessionStats.eventTournamentMini = false;
            sessionStats.eventTournamentFinal = false;
            UI.getPage("tournamentMini").hide(true);
            UI.getPage("tournamentFinal").hide(true);
        }
        PuppetMaster.WaitToDo(delegate { beginGameplay(page); }, 30);
        ControllerPage.inputBlocked = true;
    }

    /// <summary>
    /// Ends the Target Challenge debrief: clears debriefing, shows the continue prompt, refreshes
    /// the carousel and saves.
    /// </summary>
    void FinalScore(int worstScore)
    {
        AudioController.Play("TotalPoints");
        instance.debriefing = false;
        UI.getPage("pressStart2Collector").show(false);
        Caroussel2.instance.updateAll();
        StatsCentral.save();
    }

    /// <summary>
    /// Marks the series as over. When the cameo gauge is showing its own reward, the winner
    /// background comes first and the confetti waits in continueWinner until closeUnlockSomething
    /// runs it. Otherwise the confetti plays now and the debrief can end after 180.
    /// </summary>
    public void WinnerBomb(int winner)
    {
        last = true;
        if (!sessionStats.demoMode && NextCameoUnlockGauge.inst.fromMe)
        {
            showWinnerBG(winner);
            continueWinner = delegate { explodeInConfettisOrWhatever(winner, new Vector2(640, 360)); };
        }
        else
        {
            explodeInConfettisOrWhatever(winner, new Vector2(640, 360));
            FPI.instance.interfacePuppetMaster.WaitToDo(canEndDebrief, 180, "canEndDebrief");
        }
    }

    /// <summary>
    /// Deferred winner celebration that closeUnlockSomething runs once the unlock pop-up is closed.
    /// explodeInConfettisOrWhatever clears it.
    /// </summary>
    static Action continueWinner;

    /// <summary>
    /// Spawns the reward star above the winning column and plays the win animation. The series is
    /// over when the team's tokens reach numMatchesToWin; the team is then marked as having won and
    /// medals are computed.
    /// </summary>
    public void Winner(UIToto uiToto)
    {
        AudioController.Play("TotalPoints");
        GameObject g = Pooled.instantiate("rewardStar");
        FPI.star = g.GetComponent<RewardStar>() as RewardStar;
        Vector3 pos = uiToto.transform.position;
        pos.z += 10;
        pos.x = uiToto.column.transform.position.x;
        g.transform.position = pos;
        uiToto.Win();
        Team t = PlayerManager.getTeamFromPlayer(uiToto.myInfo.player);
        last = t.tokens.Count >= FPI.sessionStats.numMatchesToWin;
        g.GetComponent<RewardStar>().show();
        FPI.star.myIndex = t.players[0].color;
        if (last)
        {
                t.playerStats.hasWon = true;

                calculateMedals();
        }

    }

    /// <summary>
    /// Lets the player leave the debrief: main input opens, inputBlocked3 is held for 15, and
    /// debriefing is cleared. The continue prompt appears only if a debrief page or the bomb
    /// debriefer is still shown.
    /// </summary>
    public static void canEndDebrief()
    {
        ControllerPage.inputBlocked = false;
        ControllerPage.inputBlocked3 = true;
        PuppetMaster.WaitToDo(delegate { ControllerPage.inputBlocked3 = false; }, 15);
        FPI.instance.debriefing = false;
        if (!UI.getPage("sc_debrief").shown && !UI.getPage("sc_debriefCollector").shown && !((BombModeDebriefer)BombModeDebriefer.instance).gameObject.activeInHierarchy)
        {
            return;
        }
        UI.getPage("pressStart2").show(false);
    }


	/// <summary>
	/// Leaves the debrief once it has finished animating. Collector goes to level select, a
	/// finished series goes to endOnWinner, and otherwise selectLevelMode decides.
	/// </summary>
	public void endDebrief(UI bt){

        if (inMedal)
        {
            inMedal = false;
            finishMedals();
        }
        if (!debriefing)
        {
            showingBackgroundColor = false;
            UI.getPage("Spotlight").hide(false);

            AudioController.Play("UI_Click_Proceed");
            if (FPI.sessionStats.currentMode == "Collector")
            {
                UI.transitTo(delegate { quitGameplay(bt); });
			}else{
			if(last){
					last = false;
					endOnWinner(bt);
				}else {
					// selectLevelMode 1 goes to level select. 2 picks a random level and replays.
					// Any other value replays the same level.
					if (FPI.sessionStats.selectLevelMode == 1)
                    {
                        UI.transitTo(delegate
                        {
                            NextCameoUnlockGauge.inst.hide(true);
                            GameMaster.endGameplay(true);
                            UI.getPage("sc_debrief").hide(true);
                            PuppetMaster.WaitToDo(gotoLevelSelect, 1);
                            PuppetMaster.WaitToDo(delegate
                            {
                                AudioController.PlayMusic("menu");
                                ControllerPage.inputBlocked = false;
                                PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("unblockInput");
                                showUnlocksMaybe();
                            }, 30, "quitGameplay");

                        });
                    }
                    else
                    {
                        if (FPI.sessionStats.selectLevelMode == 2)
                        {
                            RandomLevel();
                        }
                        restart();
                    }
                    UI.getPage("pressStart2").hide(false);
                }
            }
        }
    }

    

	
    public void cleanAllButWinner()
    {
    }

	/// <summary>
	/// Adds a computer opponent with a random free colour on its own team, then stages the versus
	/// pages at 40, 90, 147 and 190. The debrief can end after 300. The two character sprites take
	/// the first colours of team 1 and team 0.
	/// </summary>
	public void showVersusScreen()
    {
        UI.getPage("sc_noPageForBomb").hide(true);
        UI.getPage("sc_debrief").hide(true);
        ((BombModeDebriefer)BombModeDebriefer.instance).gameObject.SetActive(false);
        List<int> cols = PlayerManager.availableColorSlots;

		PlayerInfo en = new PlayerInfo(cols[UnityEngine.Random.Range(0, cols.Count)], PlayerManager.availablePlayerSlots[0], true);
		PlayerManager.addPlayer(en);
		Team t = new Team();
		t.addPlayer(en);
		PuppetMaster.WaitToDo(delegate { UI.getPage("pop_Winner").hide(true); }, 21);
		UI.getPage("versusWarning").show(false);
		PuppetMaster.WaitToDo (delegate {
            UI.getPage("versus").show(false);
		},90);
		PuppetMaster.WaitToDo (delegate {
			PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(UI.getPage("versusWarning").transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(640,-144,-104)),"versus hein");
		},40);
		PuppetMaster.WaitToDo (delegate {
            UI.getPage("versus2").show(false);
		},147);
		PuppetMaster.WaitToDo (delegate {
            UI.getPage("versus3").show(false);
		},190);
		interfacePuppetMaster.WaitToDo (canEndDebrief, 300, "canEndDebrief");
		((VersusToto)UI.getPage ("versus").transform.FindChild ("char").GetComponent<VersusToto> ()).setColor(PlayerManager.teams[1].players[0].color);
        ((VersusToto)UI.getPage("versus").transform.FindChild("charReal").GetComponent<VersusToto>()).setColor(PlayerManager.teams[0].players[0].color);
	}


    /// <summary>
    /// With a showdown the trophy page is followed later by the versus screen. Without one, the
    /// no-showdown page is shown and ending is allowed after 300. Both paths add the computer
    /// opponent.
    /// </summary>
    public void showTournamentScreen(bool showdown = true)
    {
        if (showdown)
        {
            showWonTournament();
        }
        else
        {
            showWonTournamentNoShowndown();
            interfacePuppetMaster.WaitToDo(canEndDebrief, 300, "canEndDebrief");
        }
      
        UI.getPage("sc_noPageForBomb").hide(true);
        UI.getPage("sc_debrief").hide(true);
        ((BombModeDebriefer)BombModeDebriefer.instance).gameObject.SetActive(false);
        List<int> cols = PlayerManager.availableColorSlots;

        PlayerInfo en = new PlayerInfo(cols[UnityEngine.Random.Range(0, cols.Count)], PlayerManager.availablePlayerSlots[0], true);
        PlayerManager.addPlayer(en);
        Team t = new Team();
        t.addPlayer(en);
        PuppetMaster.WaitToDo(delegate { UI.getPage("pop_Winner").hide(true); }, 21);
    }

    /// <summary>
    /// Same staged reveal as showVersusScreen, without adding a player.
    /// </summary>
    public void showVersusScreenAfterTournament()
    {
        UI.getPage("versusWarning").show(false);
        PuppetMaster.WaitToDo(delegate
        {
            UI.getPage("versus").show(false);
        }, 90);
        PuppetMaster.WaitToDo(delegate
        {
            PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(UI.getPage("versusWarning").transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(640, -144, -104)), "versus hein");
        }, 40);
        PuppetMaster.WaitToDo(delegate
        {
            UI.getPage("versus2").show(false);
        }, 147);
        PuppetMaster.WaitToDo(delegate
        {
            UI.getPage("versus3").show(false);
        }, 190);
        interfacePuppetMaster.WaitToDo(canEndDebrief, 300, "canEndDebrief");
        ((VersusToto)UI.getPage("versus").transform.FindChild("char").GetComponent<VersusToto>()).setColor(PlayerManager.teams[1].players[0].color);
        ((VersusToto)UI.getPage("versus").transform.FindChild("charReal").GetComponent<VersusToto>()).setColor(PlayerManager.teams[0].players[0].color);
    }

    /// <summary>
    /// Starts the showdown rematch: team 0 keeps its players but loses its avatar and tokens, every
    /// session is set to two bomb matches, the mode becomes Explosive Goat, and AI difficulty comes
    /// from getAIDiffShowdown. It is ignored while a debrief is still animating.
    /// </summary>
    public void closeVersusScreen(UI bt)
    {
        if (debriefing)
        {
            return;
        }
        Master.caller.Call("reset");
        PlayerManager.teams[0].myAvatar = null;
        PlayerManager.teams[0].tokens = new List<string>();
        FPI.sessionStats.showdown = true;
        FPI.sessionStats.began = false;
        showVersus = false;
        showBigWinner = false;
        last = false;
        sessionStats.headHunter = false;
        sessionStats.numMatchesToWinBomb = demoSessionStats.numMatchesToWinBomb = normalSessionStats.numMatchesToWinBomb = randomSessionStats.numMatchesToWinBomb = 2;
        sessionStats.numMatchesToWinBombHeadHunt = demoSessionStats.numMatchesToWinBombHeadHunt = normalSessionStats.numMatchesToWinBombHeadHunt = randomSessionStats.numMatchesToWinBombHeadHunt = 2;
        FPI.sessionStats.currentMode = "Explosive Goat";


        PuppetMaster.WaitToDo(delegate { closeDebrief(); }, 15);
        sessionStats.aiDifficulty = getAIDiffShowdown();
        restart();
    }
    

    /// <summary>
    /// Clears both winner flags and ends the debrief.
    /// </summary>
    public void closeBigWinnerScreen(UI bt)
    {
        showVersus = false;
        showBigWinner = false;
        endDebrief(null);
    }

   /// <summary>
   /// Brackets of computerWonLevel choose the difficulty. Below 0: min(3, 3 - defeats + victories).
   /// Below 10: at least 2. Below 20: at least 1. Below 35: at least 0. Otherwise -1. The start
   /// value 8 with no results gives 2.
   /// </summary>
   public int getAIDiffShowdown(){
        Debug.Log("computerWonLevel = " + computerWonLevel + " Df:" + currShowdownDefeat + " Win:" + currShowdownVictory);
        int aiDif;
        if (computerWonLevel < 0)
        {
            aiDif = Mathf.Min(3, 3 - currShowdownDefeat + currShowdownVictory);
            
        }
        else if (computerWonLevel < 10)
        {
            aiDif = Mathf.Max(2, 2 - currShowdownDefeat + currShowdownVictory);
        }
        else if (computerWonLevel < 20)
        {
            aiDif = Mathf.Max(1, 1 + currShowdownVictory);
        }
        else if (computerWonLevel < 35)
        {
            aiDif = Mathf.Max(0, 0 + currShowdownVictory);
        }
        else
        {
            aiDif = -1;
        }
        return aiDif;
   }
	/// <summary>
	/// Moves the active mode selecter to its next mode with a sound.
	/// </summary>
	public void selectNextMode(){
        AudioController.Play("level_select");
		GameModeSelecter.inst.selectNext();
	}
	/// <summary>
	/// Ends the series behind a transition: teams and sessions reset and the normal session becomes
	/// active. It goes to mode select, or quits attract handling in event mode, and after 30
	/// restores music, input and the unlock queue.
	/// </summary>
	public void endOnWinner(UI page){
		ControllerPage.inputBlocked = true;
		UI.getPage ("pressStart2").hide(false);

        UI.transitTo(delegate 
		{
		PlayerManager.wipeTeams ();
		FPI.sessionStats = FPI.normalSessionStats;
		FPI.sessionStats.newSession(false);
        demoSessionStats.newSession(false);
        AudioController.PauseMusic(0);
        AudioController.Stop("ui_winner_2");
		closeDebrief();
        if (!sessionStats.demoMode)
        {
            UI.getPage("pressToSettings").show(false);
        }
		GameMaster.endGameplay(true);
		UI.getPage("sc_debrief").hide(true);
        if (!Master.eventMode)
        {
            PuppetMaster.WaitToDo(delegate { gotoModeSelectFromGame(); }, 1);
        }
        else
        {
            PuppetMaster.WaitToDo(quitTrailerImmediate, 1);
        }

		PuppetMaster.WaitToDo(delegate { 
			AudioController.PlayMusic("menu");
			ControllerPage.inputBlocked = false;

			PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("unblockInput");
            showUnlocksMaybe();
		},30,"quitGameplay");
		
		});
    }

    /// <summary>
    /// Shows the next queued unlock, or, when the queue is empty, returns to Interface state unless
    /// the cameo list is open. Each entry is split at its first underscore: "level_gigageysers"
    /// opens "sc_unlock_level" with sprite "gigageysers", "cameo_SpaceGoat" uses the cameo's idle
    /// frame, and "ai_ai" opens its page with no icon. An entry without an underscore makes
    /// Substring throw.
    /// </summary>
    public void showUnlocksMaybe(UI bt=null)
    {
        ControllerPage.inputBlocked = false;
        if (unlockShow.Count == 0)
        {
            if (!UI.getPage("sc_cameoList").shown)
            {
                GameMaster.gameState = ActiveState.Interface;
            }
            UI.getPage("DarkBG3").hide(false);
            return;
        }
        string namezzz = unlockShow[0];
        string local = namezzz.Substring(0, namezzz.IndexOf('_'));
        string substringed = namezzz.Substring(namezzz.IndexOf('_') + 1, namezzz.Length - namezzz.IndexOf('_') -1);

        unlockShow.RemoveAt(0);
        Page unlocked = UI.getPage("sc_unlock_" + local);
        unlocked.show(false);
        if (local == "cameo")
        {
            (unlocked.transform.FindChild("cadre/icon").GetComponent<tk2dSprite>()).SetSprite(CameoList.inst.findAnimationIdleFrame(substringed));
            ((unlocked.transform.FindChild("cadre/icon").GetComponent<CenteredImage>())).CenterMe();
        }
        else if (local == "level")
        {
            (unlocked.transform.FindChild("cadre/icon").GetComponent<tk2dSprite>()).SetSprite(substringed);
        }
    }

    /// <summary>
    /// Shows the button's arrow page and turns every renderer under it back on.
    /// </summary>
    public void showMyArrow(UI bt=null)
    {
        bt.transform.FindChild("arrow").GetComponent<Page>().show(false);
        Renderer[] ren = bt.transform.FindChild("arrow").GetComponentsInChildren<Renderer>();
        foreach (Renderer r  in ren)
        {
            r.enabled = true;
        }
    }
    public void hideMyArrow(UI bt)
    {
        bt.transform.FindChild("arrow").GetComponent<Page>().hide(true);
    }
    public static void OnBigWinner(int myIndex)
    {
        float xPos = UIToto.totos[myIndex].transform.position.x;

    }

    /// <summary>
    /// The start pop-up depends on the mode: explosive shows at once, Collector has its own page,
    /// and the others show after 15 and run the AI path link check.
    /// </summary>
    internal void showGo()
    {
        if (FPI.sessionStats.currentMode == "Explosive Goat")
        {
            UI.getPage("pop_blow").show(false);
        }
        else if (FPI.sessionStats.currentMode == "Collector")
        {
            UI.getPage("pop_go_collector").show(false);
        }
        else
        {
            PuppetMaster.WaitToDo(delegate { UI.getPage("pop_go").show(false); }, 15);
            AIPathNode.checkLinksToCheck2();
        }
    }

    /// <summary>
    /// Saves, then closes the unlock page. Outside gameplay the next queued unlock follows after
    /// 15. During gameplay the state returns to Interface and a deferred winner celebration runs
    /// (ending allowed after 120), or else the cameo gauge comes back if it was not replaced by the
    /// winner background.
    /// </summary>
    public void closeUnlockSomething(UI page = null)
    {
        StatsCentral.save();
        if (GameMaster.helper == null)
        {
            ((Page)page).hide(false);   
            ControllerPage.inputBlocked = true;
            PuppetMaster.WaitToDo(delegate { showUnlocksMaybe(); }, 15);
        }
        else
        {
            ((Page)page).hide(false);
            GameMaster.gameState = ActiveState.Interface;
            UI.getPage("DarkBG3").hide(false);
            if (continueWinner != null)
            {
                continueWinner();
                FPI.instance.interfacePuppetMaster.WaitToDo(canEndDebrief, 120, "canEndDebrief");
            }
            else if (CameoCollection.inst.hasRandomCameoToUnlock() && !showingBackgroundColor)
            {
                ((NextCameoUnlockGauge)NextCameoUnlockGauge.inst).GetComponent<Page>().show(false);
            }
        
        }
    }
    /// <summary>
    /// Press-start prompts come back only outside gameplay with the cameo list closed. A paused
    /// "canEndDebrief" wait resumes in either case.
    /// </summary>
    public void hideUnlockResume(UI page = null)
    {
        if (!UI.getPage("sc_cameoList").shown && GameMaster.helper == null)
        {
            showPressStartGroup();
            UI.getPage("pressToSettings").show(false);
        }
        FPI.instance.interfacePuppetMaster.ResumeWaitToDo("canEndDebrief");
    }

    /// <summary>
    /// Enters InterfaceAlternative, hides prompts after 30 and fires two fireworks over the unlock
    /// frame at 3 and 5.
    /// </summary>
    public void showUnlockPause(UI page = null)
    {
        GameMaster.gameState = ActiveState.InterfaceAlternative;
        PuppetMaster.WaitToDo(hidePressStartGroup, 30);
        UI.getPage("DarkBG3").show(false);
        PuppetMaster.WaitToDo(delegate {
            PoolParticlesOut gu = Pooled.instantiate("particles/fireworkExpl2").GetComponent<FireworkExplosion>();
            ((FireworkExplosion)gu).explode(page.transform.FindChild("cadre").position + new Vector3(0, 0, -10));
        },3);
        PuppetMaster.WaitToDo(delegate
        {
            PoolParticlesOut gu = Pooled.instantiate("particles/fireworkExpl").GetComponent<FireworkExplosion>();
            ((FireworkExplosion)gu).explode(page.transform.FindChild("cadre").position + new Vector3(0, 0, -10));
        }, 5);
    }
    /// <summary>
    /// Start pop-ups close after 32 in Play state together with the music start, and pausing
    /// becomes possible after 60.
    /// </summary>
    public void hideGoAfterTime(UI page = null)
    {
        PuppetMaster.WaitToDo(delegate
        {
            UI.getPage("pop_go").hide(false);
            UI.getPage("pop_go_collector").hide(false);
            UI.getPage("pop_blow").hide(false);
            FPI.playGameMusic();
        }, 32, ActiveState.Play);
		PuppetMaster.WaitToDo(delegate{GameMaster.canPause = true; },60,ActiveState.Play);
    }

    /// <summary>
    /// The mode prompt tracks whether TeamSelecter reports valid teams.
    /// </summary>
    internal void teamsAreNotGood()
    {
        UI.getPage("pressStartMode").hide(false);
    }

    internal void teamsAreGood()
    {
        UI.getPage("pressStartMode").show(false);
    }

    public void nothing(UI bt)
    {
    }

    /// <summary>
    /// Awards medals. It averages stats across teams, scores every medal per team, lowers scores
    /// where another team did better, sorts, adjusts the shepherd and goat defender pair, and sorts
    /// again. Then it hands out medals one per round, at most two per team.
    /// </summary>
    public void calculateMedals()
    {
        randOrder = new List<int>();
        string[] curMed = new string[] {
            "comeback king", "goat defender", "altar breaker", "shepherd", "moneygrubber", "coin chaser", "unscathed", 
            "bomb expert", "unstoppable", "empowered",  "real leader",  "skill saw",  "shield addict",
            "airborne",  "fast traveler",  "hyperactive",  "interceptor",  "early picker",
            "talk to the face",   "bullied",   "shield?" ,  "grounded",
            "headbanger",
            "sleepy",
            "powerless"
        };
        medalPoints = new Dictionary<string, int>[] {new Dictionary<string, int>()
                                                    ,new Dictionary<string, int>()
                                                    ,new Dictionary<string, int>()
                                                    ,new Dictionary<string, int>()};// player color is the right label
        PlayerStats average = new PlayerStats();
        PlayerStats.maxGoatTime = 0;
        List<string>[] rankMedals = new List<string>[]{new List<string>(),new List<string>(),new List<string>(),new List<string>()};
        // Each pass needs all teams finished from the previous pass, since points depend on
        // averages and the comparison needs every team's points.
        foreach (Team t in PlayerManager.teams)
        {
            compileMedalStats(t, curMed, average);
        }
        foreach (Team t in PlayerManager.teams)
        {
            compileMedalPoints(t, curMed, average, rankMedals[PlayerManager.teams.IndexOf(t)]);
        }
        foreach (Team t in PlayerManager.teams)
        {
            compareMedalPointsForPlayer(PlayerManager.teams.IndexOf(t));
        }

        foreach (Team t in PlayerManager.teams)
        {
            Dictionary<string, int> currentMedalPoints = medalPoints[PlayerManager.teams.IndexOf(t)];

			rankMedals [PlayerManager.teams.IndexOf(t)].Sort(delegate(string x, string y) {
                return currentMedalPoints[y] - currentMedalPoints[x];
            });
        }
        logStats(rankMedals);

        foreach (Team t in PlayerManager.teams)
        {
            int i = PlayerManager.teams.IndexOf(t);

            checkPointsMod(i, rankMedals[i]);
            Dictionary<string, int> currentMedalPoints = medalPoints[i];
            rankMedals[i].Sort(delegate(string x, string y) {
                return currentMedalPoints[y] - currentMedalPoints[x];
            });
        }
        // Each round ranks teams still under two medals by twice their top score minus their
        // second, or by the top score alone when one medal is left. With A at 80/50 and B at
        // 90/85, A gets 110 and B 95, so A's top medal is awarded first. Ties go to the lowest
        // team index.
        int j = PlayerManager.teams.Count * 2;
        medalsToPlayers = new List<string>[] { new List<string>(), new List<string>(), new List<string>(), new List<string>() };
        numBadMedals = 0;
        while(j-->0)
        {


            int[] ds = new int[] { -10000, -10000, -10000, -10000 };
            int i = PlayerManager.teams.Count;
            while (i-- > 0)
            {
                List<string> rankingForCurrentPlayer = rankMedals[i];
                Dictionary<string, int> currentMedalPoints = medalPoints[i];

                if (medalsToPlayers[i].Count < 2)
                {
                    if (rankingForCurrentPlayer.Count > 1)
                    {
                        ds[i] = currentMedalPoints[rankingForCurrentPlayer[0]] + currentMedalPoints[rankingForCurrentPlayer[0]] - currentMedalPoints[rankingForCurrentPlayer[1]];
                    }
                    else
                    {
                        ds[i] = currentMedalPoints[rankingForCurrentPlayer[0]];
                    }
                }
                else {
                    ds[i] = -100000;
                }
            }
            int hm = Mathf.Max(new int[]  {ds[0],ds[1],ds[2],ds[3]});
            int id = System.Array.IndexOf(ds, hm);
            string medalName = rankMedals[id][0];
            // Giving out stops at the first round whose best priority is zero or less, unless the
            // medal is a bad one, which is still awarded.
            if (hm <= 0 && !isBad(medalName))
            {
                return;
            }

            // The awarded medal is removed from every team's ranking, so no medal is given twice
            // in one game.
            int ik = PlayerManager.teams.Count;
            while (ik-- > 0)
            {
                if (rankMedals[ik].Contains(medalName))
                {
                    rankMedals[ik].Remove(medalName);
                }
            }
            if(isBad(medalName)){
				numBadMedals++;
			}
            randOrder.Add(randOrder.Count);
            if (!Master.stats.progressionStats.medalsShown.Contains(medalName))
            {
                Master.stats.progressionStats.medalsShown.Add(medalName);
            }
            medalsToPlayers[id].Add(medalName);
        }
    }

    /// <summary>
    /// Walks the team's ranking in order. Whichever of "goat defender" and "shepherd" comes second
    /// loses 25 points, so both are less likely to go to one team.
    /// </summary>
    private void checkPointsMod(int player, List<string> rankedMedals)
    {
        int i = -1;
        List<string> hadBefore = new List<string>();
        while ((i = i + 1) < rankedMedals.Count)
        {
            string n = rankedMedals[i];
            if (n == "goat defender" || n == "shepherd")
            {

                if (hadBefore.Contains("goat defender") || hadBefore.Contains("shepherd"))
                {
                    medalPoints[player][n] -= 25;
                    
                }
            }
            hadBefore.Add(n);
        }
    }

   /// <summary>
   /// Prints each team's raw stats to the Unity log.
   /// </summary>
   void logStats(List<string>[] medalRanks)
    {
        foreach (Team t in PlayerManager.teams)
        {
                PlayerStats ps = t.playerStats;
            Debug.Log("PLAYER " + PlayerManager.teams.IndexOf(t) + ": \n time " + PlayerStats.totalTime + "\n comebackFinal " + (int)ps.comebackFinal
                + "\n repelledOnGoat " + (int)ps.repelledOnGoat
                + "\n repelledNotOnGoat " + (int)ps.repelledNotOnGoat
                + "\n effectiveRepel " + (int)ps.effectiveRepel
                + "\n shieldAttempt " + (int)ps.shieldAttempt
                + "\n firstGoatGet " + (int)ps.firstGoatGet
                + "\n goatGet " + (int)ps.goatGet
                + "\n goatTime " + (int)ps.goatTime
                + "\n timeOnGround " + (int)ps.timeOnGround
                + "\n dashingTime " + (int)ps.dashingTime
                + "\n hitOnWall " + (int)ps.hitOnWall
                + "\n hyperactive " + (int)ps.hyperactive + "\n coinGet " + (int)ps.coinGet
                + "\n coinStolenFromMagnet " + (int)ps.coinStolenFromMagnet
                + "\n coinGotYoung " + (int)ps.coinGotYoung + "\n badMagnetCoins " + (int)ps.badMagnetCoins
                + "\n receivedBadMagnet " + (int)ps.receivedBadMagnet
                + "\n receivedSlow " + (int)ps.receivedSlow
                + "\n bombs " + (int)ps.bombs
                + "\n caughtByBomb " + (int)ps.caughtByBomb + "\n caughtWithBomb " + (int)ps.caughtWithBomb
                + "\n crosses" + (int)ps.crosses
                + "\n caughtByCross " + (int)ps.caughtByCross
                + "\n caughtWithCross " + (int)ps.caughtWithCross
                + "\n touchedSomeoneWithShield " + (int)ps.touchedSomeoneWithShield
                + "\n gotTouchedBySomeoneWithShield " + (int)ps.gotTouchedBySomeoneWithShield
                + "\n SeekerRepelled " + (int)ps.SeekerRepelled
                + "\n slowPoints " + (int)ps.slowPoints + "\n powerupsTaken " + (int)ps.powerupsTaken
                + "\n expeditionForce " + (int)ps.expeditionForce
                + "\n timeBeignFirst " + (int)ps.timeBeignFirst);
        }
    }
    /// <summary>
    /// For each medal, every other team with a higher score reduces this team's score by 2 ×
    /// √(difference). For 40 against 89: √49 = 7, minus 14, giving 26. Teams are handled in order,
    /// so later teams compare against values already lowered.
    /// </summary>
    void compareMedalPointsForPlayer(int player)
    {
        List<string> keys = new List<string>(medalPoints[player].Keys);
        foreach (string k in keys)
        {
             int i = 4;
             while (i-- > 0)
             {
				int points;
				if(i!=player && medalPoints[i].TryGetValue(k,out points) && points > medalPoints[player][k]){
					 medalPoints[player][k] -= (int)(Mathf.Sqrt(medalPoints[i][k] - medalPoints[player][k]) * 2);
				 }

             }
        }
    }

    /// <summary>
    /// Clears the began flag so the mode-select path treats the session as fresh.
    /// </summary>
    public void goBackToModeAnyway(UI bt)
    {
        FPI.sessionStats.began = false;
        hideParent(bt);
        gotoModeSelectFromLevel();
    }

    /// <summary>
    /// Adds this team's share to the averages. Most stats are divided by the team count, so the sum
    /// over all teams is the mean. Comeback is doubled. Explosives are summed undivided. "real
    /// leader" stores the winner's time in first place, and maxGoatTime keeps the highest goat
    /// time.
    /// </summary>
    void compileMedalStats(Team tm, string[] medals, PlayerStats average)
    {
        PlayerStats pl = tm.playerStats;
        int qt = PlayerManager.teams.Count;
        int i = medals.Length;
        while (i-- > 0)
        {
            string medal = medals[i];
            switch (medal)
            {
                case "real leader":
                    if (pl.hasWon)
                    {
                        average.timeBeignFirst = pl.timeBeignFirst;
                    }
                    break;
                case "comeback king":
                    average.comebackFinal += ((float)pl.comebackFinal / qt) * 2;
                    break;
                case "bullied":
                    // Weighted bully score. For example, repelled 3 + 2, one bomb catch (4),
                    // expedition force 1000 (7), one shield touch (1) and one slow (3) total 20.
                    pl.bullyStats = (int)(pl.repelledOnGoat + pl.repelledNotOnGoat +
                        pl.caughtByBomb * 4 +
                        pl.caughtByCross * 5 +
                        pl.expeditionForce * 0.007f +
                        pl.gotTouchedBySomeoneWithShield +
                        pl.receivedSlow * 3 +
                        pl.receivedBadMagnet * 2
                        );
                    average.bullyStats += ((float)pl.bullyStats / qt);
                    break;
                case "goat defender":
                    average.effectiveRepel += ((float)pl.effectiveRepel / qt);
                    break;
                case "shield addict":
                    average.shieldAttempt += ((float)pl.shieldAttempt / qt);
                    break;
                case "shield?":
                    break;
                case "altar breaker":
                    average.firstGoatGet += ((float)pl.firstGoatGet / qt);
                    break;
                case "shepherd":
                    average.goatTime += ((float)pl.goatTime / qt);
                    PlayerStats.maxGoatTime = (int)Mathf.Max(pl.goatTime, PlayerStats.maxGoatTime);
                    break;
                case "moneygrubber":
                    average.coinGet += (((float)pl.coinGet) / qt);
                    break;
                case "early picker":
                    average.coinGotYoung += (((float)pl.coinGotYoung) / qt);
                    break;
                case "interceptor":
                    average.coinStolenFromMagnet += ((float)pl.coinStolenFromMagnet / qt);
                    break;
                case "coin chaser":
                    average.badMagnetCoins += ((float)pl.badMagnetCoins / qt);
                    break;
                case "talk to the face":
                    average.SeekerRepelled += ((float)pl.SeekerRepelled / qt);
                    break;
                case "unscathed":
                    pl.caughtByExplosive = pl.caughtByBomb + pl.caughtByCross;
                    average.caughtByExplosive += (((float)pl.caughtByExplosive / qt));
                    break;
                case "bomb expert":
                    pl.caughtWithExplosive = pl.caughtWithBomb + pl.caughtWithCross;
                    average.caughtWithExplosive += ((float)pl.caughtWithExplosive / qt);
                    pl.explosives = pl.bombs + pl.crosses;
                    average.explosives += pl.explosives;
                    break;
                case "empowered":
                    average.powerupsTaken += ((float)pl.powerupsTaken / qt);
                    break;
                case "powerless":
                    break;
                case "unstoppable":
                    average.slowPoints += ((float)pl.slowPoints / qt);
                    average.receivedSlow += ((float)pl.receivedSlow / qt);
                    break;
                case "skill saw":
                    average.touchedSomeoneWithShield += ((float)pl.touchedSomeoneWithShield / qt);
                    break;
                case "airborne":
                    average.timeOnGround += ((float)pl.timeOnGround / qt);
                    break;
                case "grounded":
                    break;
                case "hyperactive":
                    average.hyperactive += ((float)pl.hyperactive / qt);
                    break;
                case "sleepy":
                    break;
                case "fast traveler":
                    average.dashingTime += ((float)pl.dashingTime / qt);
                    break;
                case "headbanger":
                    average.hitOnWall += ((float)pl.hitOnWall / qt);
                    break;
            }
        }
    }

     /// <summary>
     /// Scores every medal for one team against the averages and records it in the team's ranking.
     /// numGames treats 3125 of total time as one game, so 6250 counts as two.
     /// </summary>
     void compileMedalPoints(Team tm, string[] medals, PlayerStats average, List<string> rankings)
    {
        PlayerStats pl = tm.playerStats;
        Dictionary<string, int> medPoints = medalPoints[PlayerManager.teams.IndexOf(tm)];
        int i = medals.Length;

        float raw = 0;
        float time = PlayerStats.totalTime;
        const float meanGameTime = 3125;
		float numGames = time/meanGameTime;
        float raw2 = 0;
        while (i-- > 0)
        {
            int well;
            string medal = medals[i];
            well = 0;
            switch (medal)
            {
                case "real leader":
                    if (!pl.hasWon && pl.timeBeignFirst >= average.timeBeignFirst)
                    {
                        // Only a non-winner who stayed in first place at least as long as the
                        // winner scores. The base is 30 plus the extra time as a fraction of the
                        // game, times 280.
                        well = (int)(30 + (pl.timeBeignFirst - average.timeBeignFirst) / time * 280);
                    }
                    break;
                case "comeback king":
                    if (pl.comebackFinal > 1)
                    {
                        well = 50 + (int)(((float)pl.comebackFinal / numGames) * 3.7f);
                    }
                    break;
                case "bullied":
                    raw = ((float)pl.bullyStats / average.bullyStats - 1);
                    if (raw > 0)
                    {
                        well = ((int)(raw * 250 + pl.bullyStats / numGames)) - 50;
                    }
                    break;
                case "goat defender":
                    raw = ((float)pl.effectiveRepel / average.effectiveRepel - 1);
                    raw2 = ((float)pl.effectiveRepel / (numGames * 2) - 1);
                    if (raw > 0 && raw2 > 0)
                    {
                        // Rewards repels above average and above two per game, plus the repel
                        // success rate. The winner loses 10.
                        well = (int)(10 + raw * 40 + ((float)pl.effectiveRepel / (float)pl.shieldAttempt) * 36 + raw2 * 40);
                        if (pl.hasWon)
                        {
                            well -= 10;
                        }
                    }
                    break;
                case "shield addict":
                    raw = ((float)pl.shieldAttempt / average.shieldAttempt - 1);
                    raw2 = ((float)pl.shieldAttempt / (numGames * 5) - 1);
                    if (raw > 0&& raw2 > 0)
                    {
                        // Many shield attempts score, but a high success rate lowers the score, so
                        // this goes to frequent shielders who miss.
                        well = (int)(-35 + raw * 100 + raw2 * 50 - ((float)pl.effectiveRepel / (float)pl.shieldAttempt) * 60);
                    }
                    break;
                case "shield?":
                    raw = ((float)pl.shieldAttempt / average.shieldAttempt - 1);
                    raw2 = ((float)pl.shieldAttempt / (numGames * 8) - 1);
                    if (raw < 0)
                    {
                        // Scores below-average shield use. The base is -30, so only clearly low
                        // use ends up positive.
                        well = -30 - (int)(raw * 150 +raw2*20);

                    }
                    break;
                case "altar breaker":
                    raw = ((float)pl.firstGoatGet / average.firstGoatGet - 1);
                    if (raw > 0 && pl.firstGoatGet > 2)
                    {
                        // Needs more than two first grabs and an above-average count.
                        well = (int)(-20 + (float)pl.firstGoatGet / (float)PlayerStats.numGames * 70 + (pl.firstGoatGet - average.firstGoatGet) * 25);
                    }
                    break;
                case "shepherd":
                    raw = ((float)pl.goatTime / average.goatTime-1);
                    raw2 = ((float)pl.goatTime / (PlayerStats.maxGoatTime) -0.89f);
                    if (raw > 0 && raw2 >0)
                    {
                        // Needs above-average goat time and more than 89% of the longest time. For
                        // 1000 against an average of 800 and a maximum of 1000: 10 + 105 + 46.2 =
                        // 161. A winner is cut to 161 / 4 - 10 = 30.
                        well = (int)(10 + raw * 420 + raw2 * 420);
                        if (pl.hasWon)
                        {
                            well = (int)(well / 4)-10;
                        }
                    }
                    break;
                case "moneygrubber":
                    raw = ((float)pl.coinGet / average.coinGet - 1);
                    if (raw > 0)
                    {
                       
                        // For 60 coins against an average of 40, raw is 0.5 and the score is -15 +
                        // 185 = 170. A winner gets 170 / 1.5, truncated to 113.
                        well = (int)(-15 + raw * 370);
                        if (pl.hasWon)
                        {
                            well = (int)((well / 1.5f));
                        }
                    }
                    break;
                case "early picker":
                    raw = ((float)pl.coinGotYoung / average.coinGotYoung - 1);
                    if (raw > 0)
                    {
                        well = (int)(raw * 120 + (float)pl.coinGotYoung / pl.coinGet * 100);
                    }
                    break;
                case "interceptor":
                    raw = ((float)pl.coinStolenFromMagnet / average.coinStolenFromMagnet - 1);
                    raw2 = ((float)pl.coinStolenFromMagnet / (numGames * 50) - 1);
                    if (raw > 0 && raw2 > 0)
                    {
                        well = 44 + (int)(raw * 25+ raw2 * 15);
                    }
                    break;
                case "coin chaser":
                    raw = ((float)pl.badMagnetCoins / average.badMagnetCoins - 1);
                    raw2 = ((float)pl.badMagnetCoins / (numGames * 30) - 1);
                    if (raw > 0&& raw2>0)
                    {
                        well = 30 + (int)(raw * 11 + raw2*21);
                    }
                    break;
                case "talk to the face":
                    raw = ((float)pl.SeekerRepelled / average.SeekerRepelled - 1);
                    raw2 = ((float)pl.SeekerRepelled / (numGames * 0.5f) - 1);
                    if (raw > 0&& raw2>0)
                    {
                        well = 45 + (int)(raw * 25 + raw2*25);
                    }
                    break;
                case "unscathed":
                    // powerMean is the total explosives used minus this team's own. The team must
                    // have been caught at least 2 fewer times than that and above the average
                    // catch count.
                    float powerMean = average.explosives - pl.explosives;
                    raw = (float)pl.caughtByExplosive - average.caughtByExplosive;
                    if (pl.caughtByExplosive < powerMean && powerMean - pl.caughtByExplosive >= 2 && raw > 0)
                    {
                        well = (int)(10 + (powerMean - pl.caughtByExplosive) * 60 / numGames + raw * 35);
                    }
                    break;
                case "bomb expert":
                    raw = ((float)pl.caughtWithExplosive - average.caughtWithExplosive-1);
                    raw2 = ((float)pl.caughtWithExplosive / numGames - 1);
                    if (raw > 0)
                    {
                        well = (int)(30 + raw * 25 + raw2 * 25);
                    }
                    break;
                case "empowered":
                    raw = ((float)pl.powerupsTaken / average.powerupsTaken - 1);
                    raw2 = ((float)pl.powerupsTaken / numGames - 1);
                    if (raw > 0)
                    {
                        well = (int)(10 + raw * 85 + raw2 * 13);
                    }
                    break;
                case "powerless":
                    raw = ((float)pl.powerupsTaken / average.powerupsTaken - 1);
                    raw2 = ((float)pl.powerupsTaken / (numGames * 1.5f) - 1);
                    if (raw < 0 && raw2<0)
                    {
                        // Scores below-average powerup use that is also under 1.5 per game. The
                        // sign is flipped so lower use gives more.
                        well = -(int)(-50 + raw * 12 + raw2 * 8);
                    }
                    break;
                case "unstoppable":
                    raw = ((float)pl.slowPoints / average.slowPoints - 1);
                    raw2 = ((float)pl.slowPoints / (numGames * 100)) - 1;
                    if (raw > 0 && raw2 > 0)
                    {
                        // Above-average slowing of others scores, and being slowed more than
                        // average takes part of it back.
                        well = (int)(35 + raw * 60 + raw2 * 40 - (pl.receivedSlow / average.receivedSlow - 1) * 15);
                    }
                    break;
                case "skill saw":
                    raw = ((float)(pl.touchedSomeoneWithShield / average.touchedSomeoneWithShield) - 1);
                    raw2 = ((float)pl.touchedSomeoneWithShield / numGames) - 1;
                    if (raw > 0 && raw2 > 0)
                    {
                        well = (int)(50 + raw * 25 + raw2 * 25);
                    }
                    break;
                case "airborne":
                    raw = ((float)pl.timeOnGround / average.timeOnGround - 1);
                    if (raw < 0)
                    {
                        // Less ground time than average scores, at 375 per unit below the mean.
                        well = -(int)(raw * 375);
                    }
                    break;
                case "grounded":
                    raw = ((float)pl.timeOnGround / average.timeOnGround - 1);
                    if (raw > 0)
                    {
                        well = -55+(int)(raw * 110);
                    }
                    break;
                case "hyperactive":
                    raw = ((float)pl.hyperactive / average.hyperactive - 1);
                    if (raw > 0)
                    {
                        well = (int)(raw * 70);
                    }
                    break;
                case "sleepy":
                    raw = ((float)pl.hyperactive / average.hyperactive - 1);
                    if (raw < 0)
                    {
                        well = -60-(int)(raw * 80);
                    }
                    break;
                case "fast traveler":
                    raw = ((float)pl.dashingTime / average.dashingTime - 1);
                    raw2 = (((float)pl.dashingTime / (numGames * 650)) - 1);
                    if (raw > 0)
                    {
                        well = (int)(raw * 100+raw2*5);
                    }
                    break;
                case "headbanger":
                    raw = ((float)pl.hitOnWall / average.hitOnWall - 1);
                    if (raw > 0)
                    {
                        well = (int)(-50 + raw * 70);
                    }
                    break;

            }
            // Bad medals always lose 70. Other medals that scored zero or less lose 100 and so
            // rank below any positive score.
            if (float.IsNaN(well))
            {
                well = 0;
            }
            if (isBad(medal))
            {
                well -= 70;
            }else if (well <= 0)
            {
                well -= 100;
            }

            medPoints.Add(medal, well);
            rankings.Add(medal);

        }
    }

    /// <summary>
    /// These six are the negative medals. They are awarded even without a positive score and are
    /// counted for the "niceGame" mission.
    /// </summary>
    public bool isBad(string medalName)
    {
        return medalName == "sleepy" || medalName == "grounded" || medalName == "shield?" || medalName == "bullied" || medalName == "powerless" || medalName == "headbanger";
    }

    /// <summary>
    /// Orders teams by colour before the debrief uses them.
    /// </summary>
    internal void showDebrief0()
    {
        PlayerManager.orderTeamsByColor();
    }

    /// <summary>
    /// Sets how many pillars to lower to the team count and tells listeners to lower them.
    /// </summary>
    internal static void showMedals()
    {
        DebriefColumn.toLower = PlayerManager.teams.Count;
        Master.caller.Call("lowerPillars");
        
    }
#region Unlockhere
    /// <summary>
    /// Maps achievement titles to rewards. Cameos are unlocked in CameoCollection, and other
    /// rewards add their key to unlockKeys. Each reward is queued as "kind_name" for
    /// showUnlocksMaybe. Titles with no case grant nothing.
    /// </summary>
    void unlock(string achievement)
    {
        string a = string.Empty;
        string b = string.Empty;

        switch (achievement)
        {
            case "DEFENSIVE STANCE":
                a = "level";
                b = "gigageysers";
                break;
            case "TARGET INITIATE":
                a = "level";
                b = "goatgategalore";
                break;
            case "NICE GAME!":
                a = "level";
                b = "rabidbats";
                break;
            case "MY FIRST TOKEN":
                a = "ai";
                b = "ai";
                break;
            case "TARGET CHALLENGE COMPLETE":
                a = "cameo";
                b = "token";
                break;
            case "COUNTDOWN TO STARDOM":
                a = "cameo";
                b = "SpaceGoat";
                break;
            case "WARMED UP":
                a = "mode";
                b = "mystery";
                break;
        }
        if (b != string.Empty)
        {
            if (a == "cameo")
            {
                CameoCollection.inst.unlockCameo(CameoCollection.inst.findCameo(b),"achievement");
            }
            else
            {
                Master.stats.progressionStats.unlockKeys.Add(b);
            }
            FPI.unlockShow.Add(a+"_"+b);
        }
    }
#endregion
    /// <summary>
    /// Medal display lasts 65 per awarded medal, so 5 medals finish after 325. "niceGame" is only
    /// tested with four humans outside random matches, and the "medal" mission is tested against
    /// the count of distinct medals ever shown.
    /// </summary>
    internal static void showMedalsForReal()
    {
        FPI.instance.interfacePuppetMaster.WaitToDo(finishMedals, FPI.randOrder.Count*65, "finishMedal");
        Master.caller.Call("showMedals");
        if (PlayerManager.numHumanPlayers == 4 && !FPI.sessionStats.isRandom)
        {
            MissionMaster.testMissionWithValue("niceGame", numBadMedals, false);
        }
        MissionMaster.testMissionWithValue("medal", Master.stats.progressionStats.medalsShown.Count, false);
    }
    /// <summary>
    /// Ends the medal display and lets the debrief end after 40.
    /// </summary>
    public static void finishMedals()
    {
        UI.getPage("DarkBG4").hide(false);
        Master.caller.Call("finishedMedal");
        FPI.instance.interfacePuppetMaster.WaitToDo(canEndDebrief, 40, "canEndDebrief");
        inMedal = false;

    }
    static void canContinue()
    {

    }

    internal static void hideHud()
    {
        UI.getPage("hud").hide(false);
    }

    /// <summary>
    /// Records the mode as played for "playAll", leaving out Collector and attract mode. It saves,
    /// hides the gauge unless it is showing its own reward, and shows the winner's coloured
    /// background with a flash.
    /// </summary>
    internal void showWinnerBG(int myIndex)
    {
		if (!Master.stats.progressionStats.played.Contains (FPI.sessionStats.currentMode) && FPI.sessionStats.currentMode !="Collector" && !FPI.sessionStats.attractMode) {
			Master.stats.progressionStats.played.Add(FPI.sessionStats.currentMode);
			MissionMaster.testMissionWithValue("playAll", Master.stats.progressionStats.played.Count,false);
		}
        if (!NextCameoUnlockGauge.inst.fromMe)
        {
            NextCameoUnlockGauge.inst.hide(true);
        }
		StatsCentral.save ();
        showingBackgroundColor = true;
        UI.getPage("whiteFlash").show(false);
        UI.getPage("coloredBG" + myIndex).show(false);

        UI.getPage("DarkBG").hide(true);
        
        Master.caller.Call("CastShadow");
        PuppetMaster.WaitToDo(delegate
        {
            Master.caller.Call("finishStance");
        },15);
    }

    /// <summary>
    /// Zooms the bomb ranker, shows the cameo gauge when allowed, and opens the bomb debrief page
    /// after 49 unless a versus or winner screen takes over.
    /// </summary>
    internal void showDebriefBomb()
    {
        ((BombModeRanker)GameRanker.instance).zoomIn();
        PuppetMaster.WaitToDo(showDebriefBomb2, 49);
        if (!FPI.sessionStats.demoMode && CameoCollection.inst.hasRandomCameoToUnlock()&& !sessionStats.attractMode && !Master.early)
        {
            ((NextCameoUnlockGauge)NextCameoUnlockGauge.inst).GetComponent<Page>().show(false);
        }
        UI.getPage("DarkBG").show(false);
        resetAttract();
    }

    void showDebriefBomb2()
    {
        if (!showVersus && !showBigWinner)
            UI.getPage("sc_noPageForBomb").show(false);
    }

    /// <summary>
    /// Leaves the bomb debrief once it has finished animating: the ranker is restored, a finished
    /// series goes to endOnWinner, and otherwise selectLevelModeExplosive picks level select, a
    /// random replay or a plain replay.
    /// </summary>
    public void finishBombDebrief(UI bt = null)
    {
        if (!debriefing)
        {
            UI.getPage("sc_noPageForBomb").hide(false);
            ((BombModeRanker)GameRanker.instance).comeBack();
            NextCameoUnlockGauge.inst.hide(false);
            if (FPI.last)
            {
                FPI.last = false;
                endOnWinner(bt);
            }
            else {
                if (FPI.sessionStats.selectLevelModeExplosive == 1)
                {
                    UI.transitTo(delegate
                    {
                        GameMaster.endGameplay(true);
                        UI.getPage("sc_debrief").hide(true);
                        PuppetMaster.WaitToDo(gotoLevelSelect, 1);
                        PuppetMaster.WaitToDo(delegate {
                            AudioController.PlayMusic("menu");
                            ControllerPage.inputBlocked = false;
                            PuppetMaster.getStaticPuppet(ActiveState.Generic).CancelWaitToDo("unblockInput");
                            showUnlocksMaybe();
                        }, 30, "quitGameplay");

                    });
                }
                else
                {
                    if (FPI.sessionStats.selectLevelModeExplosive == 2)
                    {
                        RandomLevel();
                    }
                    restart();
                }
            }
            UI.getPage("pressStart2").hide(false);
        }
    }
    internal void showDebriefBombFinal()
    {
        showDebrief();

    }

    /// <summary>
    /// Winner celebration: background, winner banner and six timed fireworks. It then handles a
    /// showdown result, decides on the versus or tournament screens in demo and final events, and
    /// in attract mode schedules the quit after 190.
    /// </summary>
    internal static void explodeInConfettisOrWhatever(int myIndex, Vector3 transpos)
    {
        if (!sessionStats.demoMode)
        {
            NextCameoUnlockGauge.inst.hide(true);
        }
        instance.resetAttract();
        // When the winner background was already shown before an unlock pop-up, it is not shown
        // again and the deferred action is cleared.
        if (continueWinner == null)
        {
            instance.showWinnerBG(myIndex);
        }else
        {
            continueWinner = null;
        }
        UI.getItem("finish").GetComponent<TranslatorImage>().SetSprite("win_p"+myIndex);
        PuppetMaster.WaitToDo(delegate { AudioController.Play("ui_winner_2"); }, 20);
        PuppetMaster.WaitToDo(delegate { UI.getPage("pop_Winner").show(false); }, 20);
        Team t = PlayerManager.getTeamFromColor(myIndex);
        Vector3 pos = transpos + new Vector3(0, 30, 0);
        PuppetMaster.WaitToDo(delegate {
            PoolParticlesOut gu = Pooled.instantiate("particles/fireworkExpl2").GetComponent<FireworkExplosion>();
            ((FireworkExplosion)gu).explode(pos + new Vector3(0, 20, -50)); 
        }, 1 ,"explosion1");
		PuppetMaster.WaitToDo(delegate {
            PoolParticlesOut gu = Pooled.instantiate("particles/fireworkExpl").GetComponent<FireworkExplosion>();
            ((FireworkExplosion)gu).explode((pos * 2 + new Vector3(640, -342, -250)) / 3 + new Vector3(60, 100, -50));
        }, 20,"explosion2");
		PuppetMaster.WaitToDo(delegate {
            PoolParticlesOut gu = Pooled.instantiate("particles/fireworkExpl").GetComponent<FireworkExplosion>();
            ((FireworkExplosion)gu).explode(new Vector3(640, -342, -250) + new Vector3(-60, 70, 50));
        }, 70,"explosion3");
        PuppetMaster.WaitToDo(delegate
        {
            PoolParticlesOut gu = Pooled.instantiate("particles/fireworkExpl3").GetComponent<FireworkExplosion>();
            ((FireworkExplosion)gu).explode(new Vector3(640, -342, -250) + new Vector3(-100, -30, -50));
        }, 120,"explosion4");
        PuppetMaster.WaitToDo(delegate
        {
            PoolParticlesOut gu = Pooled.instantiate("particles/fireworkExpl3").GetComponent<FireworkExplosion>();
            ((FireworkExplosion)gu).explode(new Vector3(640, -342, -250) + new Vector3(120, 50, -50));
        }, 130, "explosion5");
        PuppetMaster.WaitToDo(delegate
        {
            PoolParticlesOut gu = Pooled.instantiate("particles/fireworkExpl2").GetComponent<FireworkExplosion>();
            ((FireworkExplosion)gu).explode(new Vector3(640, -342, -250) + new Vector3(0, 20, -50));
        }, 150, "explosion6");
        PuppetMaster.WaitToDo(delegate { UI.getPage("pop_Winner").GetComponent<Timeline>().Stop(); }, 75, "popWin1");
        PuppetMaster.WaitToDo(delegate { UI.getPage("pop_Winner").GetComponent<Timeline>().Play(); }, 130, "popWin2");

        showVersus = false;
        showBigWinner = false;
		// Only the deciding match of a showdown changes computerWonLevel. A player win from 8
		// gives 8 / 2 - 5 = -1. From 3 it gives -4, which the floor raises to -2.
		if (sessionStats.showdown && last){
			if (t.players[0].isAI){
                UnityEngine.Debug.Log("Final answer, AI WINS!");
                computerWonLevel++;
                showLostShowdown();
			}else{

                UnityEngine.Debug.Log("Final answer, PLAYER WINS!");
                FPI.computerWonLevel /= 2;
                FPI.computerWonLevel -= 5;

                instance.interfacePuppetMaster.WaitToDo(showWonShowdown, 130, "canEndDebriefPWINS");
			}
            if (computerWonLevel < -2)
            {
                computerWonLevel = -2;
            }
		}

        // A human series win in demo or final events leads to the versus screen when
        // Master.hasShowdown is set, or to the big-winner screen in a final. Either way the team
        // list is cut to the winner's team.
        if (sessionStats.demoMode || sessionStats.eventTournamentFinal)
        {
            if (!FPI.sessionStats.showdown)
			{
                bool random;
                PlayerManager.OverallPointsRanks(out random, true);
                
                FPI.showVersus = !t.players[0].isAI && Master.hasShowdown;
                FPI.showBigWinner = !t.players[0].isAI && FPI.sessionStats.eventTournamentFinal;//is not dependent on showVersus so that we can have a victory chance
                if (showVersus || showBigWinner)
                {
                    PlayerManager.teams.RemoveRange(1, PlayerManager.teams.Count - 1);
                    PlayerManager.removePeopleWithNoTeam();
                }
                else if (t.players[0].isAI && sessionStats.currentMode.Contains("Explosive"))
                {
                    FPI.instance.interfacePuppetMaster.WaitToDo(canEndDebrief, 60, "canEndDebrief");
                }
			}
		}

        if (sessionStats.attractMode)
        {
            if (sessionStats.currentMode.Contains("Explosive"))
            {
                PuppetMaster.WaitToDo(delegate { FPI.instance.quitTrailer(); }, 190, "quitAttract");
            }
            else
            {
                PuppetMaster.WaitToDo(delegate { FPI.instance.quitTrailer(); }, 190, "quitAttract");
            }
        }
        else if (showVersus)
        {	
            // With both screens, the trophy shows first, slides away at 300, and the versus screen
            // follows at 360.
            if (showBigWinner)
            {
                instance.interfacePuppetMaster.WaitToDo(delegate { instance.showTournamentScreen(true); }, 1);
                
                ((VersusToto)UI.getPage("tournamentWon").transform.FindChild("charReal").GetComponent<VersusToto>()).setColorTournament(PlayerManager.teams[0].players[0].color);
                instance.interfacePuppetMaster.WaitToDo(delegate { FPI.instance.interfacePuppetMaster.Tween(UI.getPage("tournamentWon").transform, .75f, new TweenParms().Prop("position", new Vector3(640, -1000, -309.3753f)).Ease(EaseType.EaseInBack,2.2f), "showWonGoAway"); }, 300);
                instance.interfacePuppetMaster.WaitToDo(delegate { FPI.instance.showVersusScreenAfterTournament();
                UI.getPage("tournamentWon").show(true);
                }, 360);
              
            }
            else
            {
                FPI.instance.interfacePuppetMaster.WaitToDo(FPI.instance.showVersusScreen, 1);
            }
        }
        else if (showBigWinner)
        {
            ControllerPage.inputBlocked = true;
            Debug.Log("SHOW BIG WINNER NO BOMB SHOWDOWN.");
            instance.interfacePuppetMaster.WaitToDo(delegate { FPI.instance.showTournamentScreen(false); }, 1);
            ((VersusToto)UI.getPage("tournamentWonNoShowdown").transform.FindChild("charReal").GetComponent<VersusToto>()).setColorTournament(PlayerManager.teams[0].players[0].color);
        }
       
	}

    /// <summary>
    /// Clears the showdown counters, restores demo mode from event mode, bounces the "you won"
    /// banner in and out, and lets the debrief end after 360.
    /// </summary>
    static void showWonShowdown()
    {
        Debug.Log("!*!*!*! RESETING currShowdownVictory && currShowdownDefeat to 0");
        currShowdownVictory = currShowdownDefeat = 0;
        FPI.sessionStats.demoMode = Master.eventMode;
        UnityEngine.Debug.Log("Just changed DemoMode to: " + Master.eventMode);
         instance.interfacePuppetMaster.Tween(UI.getPage("versusWarningGame").transform, 1, new TweenParms().Prop("position", new Vector3(640, -216, -395)).Ease(EaseType.EaseOutBounce, 2.2f), "showWon1");
         instance.interfacePuppetMaster.WaitToDo(delegate { PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(UI.getPage("versusWarningGame").transform, .75f, new TweenParms().Prop("position", new Vector3(640, -990, -395)).Ease(EaseType.EaseOutQuad, 1.8f), "showWon1"); }, 120);
        instance.interfacePuppetMaster.WaitToDo(canEndDebrief, 360, "canEndDebrief");
    }
    /// <summary>
    /// Clears the showdown counters, restores demo mode, shows the loss page and lets the debrief
    /// end after 60.
    /// </summary>
    static void showLostShowdown()
    {
        Debug.Log("!*!*!*! RESETING currShowdownVictory && currShowdownDefeat to 0");
        currShowdownVictory = currShowdownDefeat = 0;
        FPI.sessionStats.demoMode = Master.eventMode;
        UnityEngine.Debug.Log("Just changed DemoMode to: " + Master.eventMode);
        UI.getPage("versusWarningGame").hide(true);
        UI.getPage("versusLost").show(true);

        instance.interfacePuppetMaster.WaitToDo(canEndDebrief, 60, "canEndDebrief");
        
    }

    /// <summary>
    /// The trophy page scales up from zero with an overshooting ease.
    /// </summary>
    static void showWonTournament()
    {
        UI.getPage("tournamentFinal").hide(true);
        UI.getPage("tournamentWon").show(true);
        UI.getPage("tournamentWon").transform.localScale = Vector3.zero;
        instance.interfacePuppetMaster.Tween(UI.getPage("tournamentWon").transform, 1, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack, 2.8f), "showWonPopIn");
    }
    static void showWonTournamentNoShowndown()
    {
        UI.getPage("tournamentFinal").hide(true);
        UI.getPage("tournamentWonNoShowdown").show(true);
        UI.getPage("tournamentWonNoShowdown").transform.localScale = Vector3.zero;
       
        
        instance.interfacePuppetMaster.Tween(UI.getPage("tournamentWonNoShowdown").transform, 1, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack, 2.8f), "showWonPopIn");
    }

    /// <summary>
    /// Disables level select input while the settings page opens. showGameParameters enables it
    /// again.
    /// </summary>
    public void showGameParameters0(){
        UI.getPage("sc_levelSelect").GetComponent<ControllerPage>().disable();
    }
	/// <summary>
	/// Opens the settings page for the current mode. Outside Master.early the cameo button is
	/// highlighted and selected; otherwise it is made unavailable. The saved AI difficulty is
	/// loaded into that page's selector.
	/// </summary>
	internal void showGameParameters()
    {
        UI.getPage("sc_levelSelect").GetComponent<ControllerPage>().enable();
		if(FPI.sessionStats.currentMode == "Explosive Goat"){
			UI.getPage("sc_settings_explosiveGame").show(false);
            if (!Master.early)
            {
                hilightMe(UI.getItem("cameoExplosive").GetComponent<UI>());
                UI.getPage("sc_settings_explosiveGame").GetComponent<ControllerPage>().selectButton(UI.getItem("cameoExplosive").GetComponent<Button>());
            }
            else
            {
                UI.getItem("cameoExplosive").GetComponent<Button>().available = false;
            }
			updateHeadHunterButton();
        	UI.getItem("aiDiff2_container").GetComponent<SettingsItem>().set(Master.stats.settingsStats.aiDiff);
			unhilightMe(UI.getItem("gameModeExplosive").GetComponent<UI>());

		}else if(FPI.sessionStats.currentMode == "Team Explosive Goat"){
			UI.getPage("sc_settings_explosiveTeamGame").show(false);
            if (!Master.early)
            {
                hilightMe(UI.getItem("cameoTeamExplosive").GetComponent<UI>());
                UI.getPage("sc_settings_explosiveTeamGame").GetComponent<ControllerPage>().selectButton(UI.getItem("cameoTeamExplosive").GetComponent<Button>());
            }
            else
            {
                UI.getItem("cameoTeamExplosive").GetComponent<Button>().available = false;
            }
            UI.getItem("aiDiff3_container").GetComponent<SettingsItem>().set(Master.stats.settingsStats.aiDiff);
		}else{
			UI.getPage("sc_settings_classicGame").show(false);
            if (!Master.early)
            {
                hilightMe(UI.getItem("cameo").GetComponent<UI>());
                UI.getPage("sc_settings_classicGame").GetComponent<ControllerPage>().selectButton(UI.getItem("cameo").GetComponent<Button>());
            }
            else
            {
                UI.getItem("cameo").GetComponent<Button>().available = false;
            }
            UI.getItem("aiDiff1_container").GetComponent<SettingsItem>().set(Master.stats.settingsStats.aiDiff);
        }
        UI.getPage("sc_confirmQuit").hide(false);
        UI.getPage("DarkBG2").show(false);


        hidePressStartGroup();
	}
    /// <summary>
    /// Closes classic settings. The cameo list page passed as bt keeps DarkBG and the game state
    /// unchanged. The normal session's AI difficulty is saved as the setting.
    /// </summary>
    public void closeClassicSettings(UI bt = null)
    {
        surveyClassic();
        UI.getPage("sc_settings_classicGame").hide(false);
        if (!FPI.sessionStats.demoMode && !UI.getPage("sc_cameoList").shown)
        {
            UI.getPage("pressToSettings").show(false);
        }
        if (bt != UI.getPage("sc_cameoList"))
        {
            UI.getPage("DarkBG2").hide(false);
            UI.getPage("DarkBG3").hide(false);
        }

        if (lastShown != null)
        {
            lastShown.show(false);
        }
        if (UI.getPage("MainInterfaceParallax").shown && bt != UI.getPage("sc_cameoList"))
        {
            GameMaster.gameState = ActiveState.Interface;
        }
        Master.stats.settingsStats.aiDiff = normalSessionStats.aiDifficulty;
        StatsCentral.save();
    }
    /// <summary>
    /// Press-start page hidden by hidePressStartGroup, restored when settings close.
    /// </summary>
    Page lastShown;
	/// <summary>
	/// The settings button uses its default sprite only when every classic setting is at default
	/// and level selection mode is 0.
	/// </summary>
	void surveyClassic(){
		if(UI.getItem("matches_container").GetComponent<SettingsItem>().isAtDefault()
			&& UI.getItem("points_container").GetComponent<SettingsItem>().isAtDefault()
			&& UI.getItem("powers_container").GetComponent<SettingsItem>().isAtDefault()
           	&& UI.getItem("levelSelectContainer").GetComponent<SettingsItem>().isAtDefault() && FPI.sessionStats.selectLevelMode == 0){
			UI.getItem("gameSettingsButton").GetComponent<tk2dSprite>().SetSprite("gamesettings_button");
		}else{
			UI.getItem("gameSettingsButton").GetComponent<tk2dSprite>().SetSprite("gamesettings_button2");
		}
	}
    /// <summary>
    /// Closes both explosive settings pages after refreshing the button sprite for the current
    /// explosive mode, then saves the AI difficulty as closeClassicSettings does.
    /// </summary>
    public void closeExplosSettings(UI bt = null)
    {
        if (FPI.sessionStats.currentMode == "Team Explosive Goat")
        {
            surveyExplosTeam();
        }
        else
        {
            surveyExplos();
        }
        UI.getPage("sc_settings_explosiveGame").hide(false);
        UI.getPage("sc_settings_explosiveTeamGame").hide(false);
        if (!FPI.sessionStats.demoMode && !UI.getPage("sc_cameoList").shown)
        {
            UI.getPage("pressToSettings").show(false);
        }
        if (bt != UI.getPage("sc_cameoList"))
        {
            UI.getPage("DarkBG2").hide(false);
            UI.getPage("DarkBG3").hide(false);
        }

        if (!UI.getPage("sc_cameoList").shown)
        {
            showPressStartGroup();
        }
        if (UI.getPage("MainInterfaceParallax").shown && bt != UI.getPage("sc_cameoList"))
        {
            GameMaster.gameState = ActiveState.Interface;
        }
        Master.stats.settingsStats.aiDiff = normalSessionStats.aiDifficulty;
        StatsCentral.save();
    }
    void showPressStartGroup()
    {
        if (lastShown != null)
        {
            lastShown.show(false);
        }
        if (UI.getPage("sc_mainMenu").shown)
        {
            UI.getPage("escToQuit").show(false);
        }
    }

    /// <summary>
    /// For solo explosive, the default sprite needs head-hunter on, its match count at default and
    /// level selection mode 0.
    /// </summary>
    void surveyExplos(){
		if(UI.getItem("matchesExplosiveHeadHunt_container").GetComponent<SettingsItem>().isAtDefault()
			&& UI.getItem("levelSelectContainerExplosive").GetComponent<SettingsItem>().isAtDefault() && FPI.sessionStats.headHunter && FPI.sessionStats.selectLevelModeExplosive == 0){
			UI.getItem("gameSettingsButton").GetComponent<tk2dSprite>().SetSprite("gamesettings_button");
		}else{
			UI.getItem("gameSettingsButton").GetComponent<tk2dSprite>().SetSprite("gamesettings_button2");
		}
	}
	void surveyExplosTeam(){
		if(UI.getItem("matchesExplosiveTeam_container").GetComponent<SettingsItem>().isAtDefault()
			&& UI.getItem("levelSelectContainerExplosiveTeam").GetComponent<SettingsItem>().isAtDefault() && FPI.sessionStats.selectLevelModeExplosive == 0){
			UI.getItem("gameSettingsButton").GetComponent<tk2dSprite>().SetSprite("gamesettings_button");
		}else{
			UI.getItem("gameSettingsButton").GetComponent<tk2dSprite>().SetSprite("gamesettings_button2");
		}
	}
    /// <summary>
    /// Sets the shared drill and smoke colour. Calls from "FPI" always use the default colour.
    /// Other callers get the current level's colour, and unknown levels get the default.
    /// </summary>
    public void setAllParticlesColor(string fromWhere)
    {
        if (fromWhere != "FPI")
        {
            
            switch (FPI.currentInfo.systemName)
            {
                case "level_01_toto":
                    DrillParticle.theColor = SmokeParticle.theColor = new Color(0.93333334f, 0.65882355f, 0.45490196f);
                    break;
                case "level_02_tigertrap":
                    DrillParticle.theColor = SmokeParticle.theColor = new Color(0.6980392f, 0.4039216f, 0.4039216f);
                    break;
                case "level_03_mine":
                    DrillParticle.theColor = SmokeParticle.theColor = new Color(0.7882353f, 0.545098066f, 0.356862754f);
                    break;
                case "level_04_jungle":
                    DrillParticle.theColor = SmokeParticle.theColor = new Color(1f, 0.7450981f, 0.427450985f);
                    break;
                case "level_05_underwater":
                    DrillParticle.theColor = SmokeParticle.theColor = new Color(0.8f, 1f, .819607854f);
                    break;
                case "level_06_volcano":
                    DrillParticle.theColor = SmokeParticle.theColor = new Color(0.47843137f, 0.32941177f, 0.05882353f);
                    break;
                case "level_13_BreedingNest":
                    DrillParticle.theColor = SmokeParticle.theColor = new Color(0.6392157f, 0.78431374f, 0.90588236f);
                    break;
                case "level_10_teleport":
                    DrillParticle.theColor = SmokeParticle.theColor = new Color(1, 0.929411769f, 0.7882353f);
                    break;
                default:
                    DrillParticle.theColor = SmokeParticle.theColor = new Color(0.93333334f, 0.65882355f, 0.45490196f);
                    break;
            }
        }
        else
        {
            DrillParticle.theColor =  SmokeParticle.theColor = new Color(0.93333334f, 0.65882355f, 0.45490196f);
        }
    }


    /// <summary>
    /// Chooses what players carry. A "Random" cameo is resolved only during gameplay. Goat becomes
    /// GoatBomb in explosive modes. The token cameo takes the level's token during gameplay.
    /// Collector always carries Target. With no mode set, the cameo name is used as it is.
    /// </summary>
    internal static string GetCarryDefinition(bool canRandom = false)
    {
        if (FPI.sessionStats.currentMode != null)
        {
            string camName = FPI.currentCameo.sysName;
            if (camName == "Random" && GameMaster.helper != null)
            {
                camName = CameoCollection.inst.getRandomUnlockedCameo(canRandom);
            }
            if (camName == "Goat")
            {
                switch (FPI.sessionStats.currentMode)
                {
                    case "Team Explosive Goat":
                        carryDefinition = "GoatBomb";
                        break;
                    case "Explosive Goat":
                        carryDefinition = "GoatBomb";
                        break;
                    default:
                        carryDefinition = "Goat";
                        break;
                }

            }
            else if (camName == "token" && GameMaster.helper != null)
            {
                carryDefinition = ("token_" + FPI.currentInfo.systemName);
            }
            else
            {
                carryDefinition = camName;
            }
            if (FPI.sessionStats.currentMode == "Collector")
            {
                carryDefinition = "Target";
            }
            // Explosive modes flag the current cameo as a bomb, and every other mode clears the
            // flag.
            if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
            {
                currentCameo.imABomb = true;
            }
            else
            {
                currentCameo.imABomb = false;
            }
        }
        else {
            carryDefinition = FPI.currentCameo.sysName;
        }
        return carryDefinition;
    }

    /// <summary>
    /// Opens the cameo unlock page directly with the cameo's idle frame centred, instead of going
    /// through the unlock queue.
    /// </summary>
    internal void showUnlockRandomCameo(string p)
    {
        ControllerPage.inputBlocked3 = false;
        Page pg;
        pg = UI.getPage("sc_unlock_cameo");
        pg.show(false);
        (pg.transform.FindChild("cadre/icon").GetComponent<tk2dSprite>()).SetSprite(CameoList.inst.findAnimationIdleFrame(p));
        ((pg.transform.FindChild("cadre/icon").GetComponent<CenteredImage>())).CenterMe();
    }
}
