/*
 * Keeps one persistent stats object. init makes this the instance, destroying any older one. load
 * restores its components from the "game" PlayerPrefs string and save writes them back.
 * updateStats publishes the GameStats component to Master.stats and then fires "updateStats".
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsCentral : MonoBehaviour
{
    public static StatsCentral instance;
    public bool willReset;
    private bool inited;
    static bool wait;
    public static bool canSave = true; 
    public static bool ready;
    static bool aboutToSave;

    private void Awake()
    {
        init();
    }


    public void init()
    {
        if (inited == false)
        {
            inited = true;
            if (instance != null)
            {
                Destroy(instance.gameObject);
            }
            instance = this;
            DontDestroyOnLoad(instance);
            // A load requested before any instance existed set wait, so it runs now.
            if (wait)
            {
                load(); wait = false;
            }
        }
    }

    public static void load()
    {
        if (instance == null) { wait = true; return; }
        if (instance.willReset)
        {
            save();
        }
        if (canSave)
        {
            if (PlayerPrefs.HasKey("game"))
            {
                MissionMaster.load();
                string a = PlayerPrefs.GetString("game");
                // If onComplete has not set ready after 180, isitReady resets the stats to
                // defaults.
                PuppetMaster.WaitToDo(isitReady, 180, "isitReady", ActiveState.Generic, 0, false);
                JSONLevelSerializer.LoadObjectTree(a, instance.onComplete);
            }
            else
            {
                ready = true;
            }
        }
        // Runs at once even while the load is pending; onComplete runs it again with the loaded
        // values.
        instance.updateStats();
    }

    static void isitReady()
    {
        if (!ready) { reset(); }
    }

    public static void save()
    {
        if (canSave)
        {
            GameStats gameStats = instance.GetComponent<GameStats>();
            var a = JSONLevelSerializer.SaveObjectTree(instance.gameObject);
            PlayerPrefs.SetString("game", a);
            MissionMaster.save();
            PlayerPrefs.Save();
        }
    }

    public static void reset()
    {
        List<string> componentNames = instance.GetComponent<PrefabIdentifier>().Components;
        foreach (var componentName in componentNames)
        {
            Radical.RemoveComponent(instance.gameObject, System.Type.GetType(componentName));
            // Each listed component is removed and re-added fresh, returning its fields to their
            // defaults.
            instance.gameObject.AddComponent(componentName);
        }
        instance.updateStats();
        MissionMaster.resetAll();
    }

    public static void save2() { }

    void updateStats()
    {
        var a = GetComponent<GameStats>();
        a.settingsStats = GetComponent<SettingsStats>();
        a.progressionStats = GetComponent<ProgressionStats>();
        Master.stats = a;
        // Deferred so that listeners of "updateStats" run on a later step.
        PuppetMaster.WaitToDo(updateStats2, 0, "updateStats");
    }

    void updateStats2()
    {
        Master.caller.Call("updateStats");
    }

    private void onComplete(JSONLevelLoader obj)
    {
        instance.updateStats();
        ready = true;
    }
}
