/*
 * Starts the global services once, on the first read of stats or caller. start creates the shared
 * caller, sets frame rate and platform, and loads the UI scene additively unless it exists or
 * fromStub is set. It then spawns the stats object from Resources and schedules StatsCentral.load.
 */
using UnityEngine;

public static class Master
{
    static GameStats _stats;
    private static Caller _caller;
    public static GameStats stats
    {
        get
        {
            // Tests _caller, not _stats, so stats can still be null after start until
            // StatsCentral.updateStats assigns it.
            if (_caller == null)
            {
                start();
            }
            return _stats;
        }
        set
        {
            _stats = value;
        }

    }
    public static Caller caller
    {
        get
        {
            if (_caller == null) { start(); }
            return _caller;
        }
    }

    public static int version = 1;
    static bool started;

    public static bool early;
    public static bool eventMode;
    public static bool hasShowdown;
    public static bool fromStub;

    public static void setPlatform()
    {
        Application.targetFrameRate = 60;
        tk2dSystem.CurrentPlatform = "1.5x";
    }

    public static void start()
    {
        if (started) return;
        // _caller is set before the later steps, so any of them reading caller gets it instead of
        // re-entering start.
        _caller = new Caller();
        PlayerManager.everyoneCanInteract = true;
        started = true;

        setPlatform();

        if (!UI.exists && !fromStub)
        {
            Debug.Log("level UI");
            Application.LoadLevelAdditive("UI");
        }
        else
        {
            PuppetMaster.gameState = ActiveState.Interface;
        }

        StatsCentral.canSave = true;
        (GameObject.Instantiate(Resources.Load("_stats")) as GameObject).GetComponent<StatsCentral>().init();
        PuppetMaster.WaitToDo(StatsCentral.load, 1);
        UI.begin();
    }

    public static void resetSave()
    {
        StatsCentral.reset();
        MissionMaster.resetAll();
        StatsCentral.save();
    }
}
