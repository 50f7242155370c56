/*
 * Runs one gameplay session as static state. init, called from Initializer.Awake, grabs scene
 * objects and schedules init2. init2 fires "initialize", builds the GameHelper and installs the
 * per-update hook, then initialized attaches FPI listeners and fires "ready". The update hook
 * polls the Start button for pausing, counts play time and ticks the helper. endGameplay tears
 * everything down and discards the local caller, which the caller property recreates on next use.
 */
using UnityEngine;

public static class GameMaster
{
    public static GameHelper helper;
    private static Caller _caller;
    private static Initializer initializer;
    public static Camera cam;
    public static SessionStats mainStats;
    public static GameStats gameStats;
    public static Shaker camShaker;
    public static bool ready;
    public static string currentLevel;
    private static int _realTime;
    private static int _realTimeSession;
    public static int whichPlayerPressed;
    static bool lastPressedStart;
    public static bool inGameplayNow;

    public static Caller caller
    {
        get
        {
            // Created on demand, including after endGameplay nulls it, so listeners from an
            // earlier run never carry over.
            if (_caller == null) { _caller = new Caller(); }
            return _caller;
        }
    }

    /// <summary>
    /// Counts update ticks taken while pausable and unpaused, divided by about 6 and truncated: 125
    /// ticks give 20.
    /// </summary>
    public static int realTime { get { return (int)(_realTime * 0.166666f); } }
    public static int realTimeSession { get { return (int)(_realTimeSession * 0.166666f); } }

    public static void init(Initializer initializer, SessionStats mainStats)
    {
        // The lambda was never registered, so nothing is removed; reading Master.caller starts
        // Master if needed.
        Master.caller.CancelListen("dummyToLoadTheGoddamnedMaster", () => { });
        // Takes FPI.sessionStats; the mainStats argument is not used.
        GameMaster.mainStats = FPI.sessionStats;

        GameMaster.initializer = initializer;
        _realTimeSession = _realTime = 0;
        camShaker = GameObject.Find("GameplayCam").GetComponent<Shaker>();
        Puppet.SetCaller(ActiveState.Play, caller);
        cam = GameObject.Find("cam").GetComponent<Camera>();

        PuppetMaster.WaitToDo(init2, 0, "waitInit");

        ready = true;
    }

    static void init2()
    {
        inGameplayNow = false;
        caller.Call("initialize");
        helper = new GameHelper(initializer);
        helper.init();
        _realTimeSession = 0;
        PuppetMaster.SetUpdate(update, "updateForPause");
        resume();
        PuppetMaster.WaitToDo(initialized, 1);
    }

    static void initialized()
    {
        // These go on this run's caller, so they vanish when endGameplay destroys it.
        caller.Listen("endGameplay", FPI.instance.onEndGameplay);
        caller.Listen("ready", FPI.instance.onGameReady);
        caller.Listen("failure", FPI.instance.onFailure);
        caller.Listen("callPause", FPI.instance.onPause);
        caller.Listen("callResume", FPI.instance.onResume);
        cam.GetComponent<AdjustmentCamera>().zoom(Master.stats.settingsStats.camAdj);
        caller.Call("ready");
        gameState = playState;
        // Checked in order; only the first set flag shows its page.
        if (FPI.sessionStats.showdown)
        {
            UI.getPage("versusWarningGame").show(false, false);
        }
        else if (FPI.sessionStats.eventTournamentMini)
        {
            UI.getPage("tournamentMini").show(false, false);
        }
        else if (FPI.sessionStats.eventTournamentFinal)
        {
            UI.getPage("tournamentFinal").show(false, false);
        }
    }

    public static void beginGameplay()
    {
        caller.Call("beginGameplay");
        // Through the canPause setter this also removes the update hook.
        canPause = false;
    }

    public static void startLevel(string sceneName)
    {
        FollowingGoat.instance = null;
		// Showdown, demo and mini-tournament runs keep their own aiDifficulty.
		if (!FPI.sessionStats.showdown && !FPI.sessionStats.demoMode && !FPI.sessionStats.eventTournamentMini)
		{
			FPI.sessionStats.aiDifficulty = Master.stats.settingsStats.aiDiff;
		}
        AIPathNode.reset();
        ready = false;
        canPause = false;
        currentLevel = sceneName;
        Caroussel2.lastSelected = currentLevel;
        Application.LoadLevel(sceneName);
        // inGameplayNow turns true after a delay of 20 rather than at once.
        PuppetMaster.WaitToDo(() => { inGameplayNow = true; }, 20);
    }

    public static void restart()
    {
        inGameplayNow = false;
        canPause = false;
        endGameplay(false);
        // currentLevel survives endGameplay, so the same level is loaded again after a delay of 2.
        PuppetMaster.WaitToDo(() => { startLevel(currentLevel); }, 2);
    }

    private static void restart2() { }

    static void update()
    {
        if (FPI.sessionStats.showdown || FPI.sessionStats.eventTournamentFinal)
        {
            return;
        }
        // Edge detection: the toggle fires only when a human player's Start goes from released to
        // pressed. While any blocking state holds, lastPressedStart stays true, so a button held
        // through it does not toggle when it clears.
        if (PuppetMaster.gameState != ActiveState.Interface && PuppetMaster.gameState != ActiveState.PauseAlternative && !UI.getPage("sc_settings").shown && !UI.getPage("sc_confirmQuit").shown && !GameRanker.gameFinished)
        {
            if (MultiPlayerInterface.GetButtonStatic(ControllerButton.Start, out whichPlayerPressed))
            {
                if (PlayerManager.isHumanPlayer(whichPlayerPressed) && !lastPressedStart)
                {
                    lastPressedStart = true;
                    TogglePause();
                }
            }
            else
            {
                lastPressedStart = false;
            }
        }
        else
        {
            lastPressedStart = true;
        }
        // init2 installs the hook directly, so update can run while canPause is still false from
        // startLevel; presses then toggle nothing and time stands still.
        if (canPause && PuppetMaster.gameState != ActiveState.Pause)
        {
            _realTime++;
            _realTimeSession++;
        }
        helper.update();
    }

    public static void TogglePause()
    {
        if (canPause)
        {
            if (PuppetMaster.gameState == ActiveState.Pause)
            {
                askResume();
            }
            else
            {
                askPause();
            }
        }
    }


    static void onResume()
    {

    }

    public static void diedNotEnoughWhite()
    {
        died();
    }

    public static void died()
    {
        // Pauses without firing "callPause", and removes the update hook so Start cannot resume.
        caller.Call("failure");
        PuppetMaster.SetUpdate(null, "updateForPause");
        pause();
    }

    public static void endGameplay(bool forMenu = false)
    {
        // helper is nulled below, so a second call does nothing.
        if (helper != null)
        {
            inGameplayNow = false;
			resume();
			Master.caller.Call("endGameplay");
            // Fired before caller.Destroy so FPI.onResume still runs; afterwards "endGameplay"
            // reaches this run's listeners and the caller is discarded.
            caller.Call("callResume");
            BaseParticle.particleCam = UI.Cam;
            helper.destroy();
            helper = null;
            caller.Call("endGameplay");
            caller.Destroy();
            _caller = null;
            PuppetMaster.gameState = ActiveState.Interface;
            PuppetMaster.SetUpdate(null, "updateForPause");
            PuppetMaster.CleanMode(ActiveState.Play);
            Master.caller.Call("hidePillars");
			UI.getPage("DarkBG").hide (true);
			UI.getPage("sc_debriefWall").hide (true);
            UI.getPage("aiDiffCorner").hide(false);
            Application.LoadLevel("dummy");

			if (forMenu && !FPI.sessionStats.demoMode)
			{
				UI.getPage("pressToSettings").hide (true);
				UI.getPage("pressToSettings").show (false, false);
			}
        }
    }

    public static void askPause()
    {
        if (canPause)
        {
            pause();
            caller.Call("callPause");
        }
    }

    public static void pause()
    {
        gameState = ActiveState.Pause;
    }

    public static ActiveState gameState { get { return PuppetMaster.gameState; } set { PuppetMaster.gameState = value; } }

    public static ActiveState playState { get { return PuppetMaster.playState; } set { PuppetMaster.playState = value; } }

    public static void askResume()
    {
        if (canPause)
        {
            resume();
            caller.Call("callResume");
        }
    }

    public static void resume()
    {
        gameState = playState;
    }

    static bool _canPause = true;

    public static bool canPause
    {
        get
        {
            return _canPause;
        }
        set
        {
            // Setting false removes the update hook, so Start polling, timers and helper updates
            // all stop; setting true reinstalls it.
            if (value)
            {
                PuppetMaster.SetUpdate(update, "updateForPause");
            }
            else
            {
                PuppetMaster.SetUpdate(null, "updateForPause");
            }
            _canPause = value;
        }
    }
}
