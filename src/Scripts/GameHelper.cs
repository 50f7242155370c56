/*
 * El objetivo de esta clase es simplificar la escena
 * de juego. La clase se encarga de la inicializacion
 * de los objetos que componen el juego. La razon en
 * si es que nada se ponga unicamente en el gameObject equivocado.
 * 
*/
using System.Collections.Generic;
using UnityEngine;


public class GameHelper
{

    #region publicVars
    int cToSpawn = 0;//cantidad a spawnear antes de sumar convien que el 70% de la conchas sea item normal y el resto bm


    public bool hasRandomed = false;

    private int timeTillNextSpawn;

    public TargetChallengeMode targetMode;

    public bool bubbleLevel;

    public GameObject currentBonus;
    /// <summary>
    /// Delay last given to the power-up timer; beginNewPowerup reads it to push the next delay
    /// toward the other half of its range.
    /// </summary>
    int prevPowerUpSpawnTime;
    /// <summary>
    /// Counts updatePropagation calls up to 4 before resetting to 0.
    /// </summary>
    int propagationPhase;
    #endregion

    #region constructor
    public GameHelper(Initializer initializer)
    {
        cToSpawn = 13;

    }
    #endregion



    #region publicMethods
    /// <summary>
    /// Inicializa el GameHelper
    /// </summary>
    public void init()
    {
        // Handlers are keyed by event name on GameMaster.caller; onReady, which spawns the players
        // and runs the set/go countdown, is reached only through the "ready" event registered
        // here.
        GameMaster.caller.Listen("beginGameplay", onBeginGameplay);
        GameMaster.caller.Listen("ready", onReady);

        BaseParticle.particleCam = GameMaster.cam;
        AdjustmentCamera.instance.associatedCam = GameMaster.cam.GetComponent<tk2dCamera>();
        GameMaster.caller.Listen("dieBegin", onDieBegin);
        

        // Bomb modes skip startPower; their power box comes from the delayed spawnBonus(true)
        // below.
        if (FPI.sessionStats.currentMode != "Explosive Goat"
            && FPI.sessionStats.currentMode != "Team Explosive Goat")
        {
            GameMaster.caller.Listen("startPower", onStartPower);
        }

        // Asks Pooled to preload each named resource with the count given, such as 50 for "Coin".
        Pooled.preload("Coin", 50);
        Pooled.preload("explosion", 1);
        Pooled.preload("explosionArea", 1);
        Pooled.preload("particles/totoParticles", 3);
        Pooled.preload("particles/fireworkExpl", 2);
        Pooled.preload("particles/fireworkExpl2", 2);
        Pooled.preload("particles/fireworkExpl3", 2);
        Pooled.preload("GoatFollower", 1);
        Pooled.preload("GoatFollowerTeam", 1);
        Pooled.preload("GoatFollowerUnderwater", 1);
        Pooled.preload("simplePts", 10);
        Pooled.preload("powerup", 2);
        Pooled.preload("powerupPop", 2);
        Pooled.preload("SlashDash", 2);
        Pooled.preload("stealingExplosion", 1);

        // Pausing is disabled here; onDieBegin and finishGame set it false as well.
        GameMaster.canPause = false;
        if (FPI.sessionStats.currentMode == "Explosive Goat"
            || FPI.sessionStats.currentMode == "Team Explosive Goat")
        {
            // The init flag makes spawnBonus place this first box on BonusTarget.initialTarget.
            PuppetMaster.WaitToDo(() => { spawnBonus(true);},60,"spawnBonus");
        }
        if (FPI.sessionStats.currentMode != "Collector")
        {
            // destroy removes this callback with the same "updatePorpagation" key, so the two
            // strings must stay identical.
            PuppetMaster.SetUpdate(updatePropagation, "updatePorpagation");
        }
        FPI.firstTimeGoat = true;
    }


    /// <summary>
    /// AIidentifier.propagate runs on every fourth call: the counter goes 1, 2, 3, 4, fires at 4
    /// and returns to 0.
    /// </summary>
    void updatePropagation()
    {
        propagationPhase++;
        if (propagationPhase > 3)
        {
            AIidentifier.propagate();//updates the ai path			
            propagationPhase = 0;
        }
    }



    /// <summary>
    /// Frequency 1 picks 600–1499 (int Random.Range excludes the maximum); higher values divide the
    /// roll and add 100, so frequency 2 with a roll of 1000 gives 600. Assassin mode and frequency
    /// 0 queue nothing.
    /// </summary>
    public void onStartPower()
    {
        if (FPI.sessionStats.currentMode == "Assassin Goat")
        {
            return;
        }
        if (GameMaster.mainStats.powerupFrequency == 0)
        {
            return;
        }


        if (GameMaster.mainStats.powerupFrequency == 1)
        {
            prevPowerUpSpawnTime = Random.Range(600, 1500);
        }
        else if (GameMaster.mainStats.powerupFrequency > 1)
        {
            prevPowerUpSpawnTime = (Random.Range(600, 1500) / GameMaster.mainStats.powerupFrequency) + 100;
        }

        // Queued under the key "spawnBonus", which destroy cancels.
        PuppetMaster.WaitToDo(() => { spawnBonus(); }, prevPowerUpSpawnTime, "spawnBonus");
    }

    public void spawnBonus(bool init = false)
    {
        // Only one bonus exists at a time: nothing happens while currentBonus is set.
        if (currentBonus == null)
        {
            BonusTarget target = BonusTarget.getTarget();

            // A null getTarget result aborts even on the init path, because initialTarget is
            // swapped in only after this check.
            if (target == null)
            {
                return;                
            }
            if (init)
            {
                target = BonusTarget.initialTarget;
            }

            GameObject bb;

            if (FPI.sessionStats.currentMode != "Explosive Goat"
                && FPI.sessionStats.currentMode != "Team Explosive Goat")
            {
                bb = Pooled.instantiate("PowerBox");
            }
            else
            {
                bb = Pooled.instantiate("PowerBoxBomb");
            }


            currentBonus = bb;
            // Scale is reset while detached; reassigning parent then keeps that unit world scale
            // under the target's parent.
            bb.transform.parent = null;
            bb.transform.localScale = Vector3.one;
            bb.transform.parent = target.transform.parent;
            bb.GetComponent<BonusBlock>().init2(target, init);

        }
    }


    public void onReady()
    {
		
        // In bomb modes the ranker is used as a BombModeRanker and given a fresh
        // pointsToDistribute list.
        if (FPI.sessionStats.currentMode == "Explosive Goat"
            || FPI.sessionStats.currentMode == "Team Explosive Goat")
        {
            (GameRanker.instance as BombModeRanker).pointsToDistribute = new List<int>();
        }
        FPI.instance.setSound(UI.getItem("sound").GetComponent<Slider>());
        MainChar.startDelay = 0;
        

        PlayerInfo[] infoAry = PlayerManager.PlayingPlayers;
        int peopleCount = infoAry.Length;
        // Spawns from the last entry of PlayingPlayers to the first; an empty array spawns nobody.
        while (peopleCount-- > 0)
        {
            spawnPlayer(infoAry[peopleCount].player, infoAry[peopleCount].isAI);
        }


        // The tutorial page, "sc_tuto_" plus the mode name such as "sc_tuto_Collector", shows at
        // most once per session, only when enabled in settings and outside attract mode.
        if (!FPI.sessionStats.began)
        {
            if (Master.stats.settingsStats.showTuto && !FPI.sessionStats.attractMode)
            {
                PuppetMaster.WaitToDo(() => { UI.getPage("sc_tuto_"+FPI.sessionStats.currentMode).show(); }, 15,ActiveState.Generic);
            }
            
            FPI.sessionStats.began = true;
        }
        // The "set" event and go are queued with the same delay of 0x5a; go then queues the "go"
        // event a further 0x55 later.
        PuppetMaster.WaitToDo(() => { GameMaster.caller.Call("set"); AudioController.Play("beginGame");}, 0x5a,ActiveState.Play, 0, false);
		
        PuppetMaster.WaitToDo(go, 0x5a, ActiveState.Play, 0, false);

        ControllerPage.inputBlocked = false;

        FPI.instance.setAllParticlesColor("GameHelper");
    }

    void go()
    {
        PuppetMaster.WaitToDo(() => { GameMaster.caller.Call("go");},0x55,ActiveState.Play, 0, false);
        
        // The go visual is shown at once, ahead of the delayed "go" event.
        FPI.instance.showGo();
    }


    void onBeginGameplay()
    {
    }

    public void StopRightThere()
    {
        // Both states switch to PlayAlternative through a zero-delay WaitToDo, and unStop is
        // queued 0x3c later.
        PuppetMaster.WaitToDo(() => { GameMaster.playState = GameMaster.gameState = ActiveState.PlayAlternative; },0x0,ActiveState.Generic);
        PuppetMaster.WaitToDo(unStop, 0x3c, ActiveState.Generic);

    }

    public void unStop()//characters unSstop
    {

        // playState always returns to Play; gameState does so only if it is still PlayAlternative,
        // so a state set in the meantime, such as Interface, is kept.
        if (GameMaster.gameState == ActiveState.PlayAlternative)
        {
            GameMaster.playState = GameMaster.gameState = ActiveState.Play;
        }
        else
        {
            GameMaster.playState = ActiveState.Play;
        }

    }

    void onDieBegin()
    {
        // Hides the "hud" group and blocks pausing once dying begins.
        UI.hideGroup("hud");
        GameMaster.canPause = false;
    }
    #region miscellanea

    public void update()
    {
        updateTime();
    }
   
    void updateTime()
    {
        int time = GameMaster.realTime;

    }

    #endregion
    

   

    public void finishGame(bool forceLast = false)
    {
        
        
        // Ending runs as a chain: continueFinishGame0 fires after delay 0, raises "finishGame1"
        // and queues continueFinishGame, which sets Interface and raises "allDashUp".
        GameMaster.caller.Call("finishGame");
        GameMaster.gameState= ActiveState.PlayAlternative;
        PuppetMaster.getStaticPuppet(ActiveState.Generic).WaitToDo(continueFinishGame0, 0, "finishDashUpBegin");
        // Freezes the ranker's current comebackAverage into comebackAveraged.
        GameRanker.instance.comebackAveraged = GameRanker.instance.comebackAverage;
        GameMaster.canPause = false;
        
        AudioController.PauseMusic(0f);
        PuppetMaster.WaitToDo(() => { AudioController.PauseMusic(0); }, 2, ActiveState.Generic);//force stop the music in case it was running
        PuppetMaster.WaitToDo(() => { AudioController.PauseMusic(0); }, 10, ActiveState.Generic);//force stop the music in case it was running
        // Collector sets Interface after 120 and opens its debrief pages at 50 and 70; bomb modes
        // use the same popup and page timings with no separate Interface timer here; other modes
        // use pop_finish with 270, 200 and 220.
        if (FPI.sessionStats.currentMode == "Collector")
        {
            UI.getPage("pop_finish2").show();
            PuppetMaster.WaitToDo(() =>
            {
                GameMaster.gameState=ActiveState.Interface; }, 120, ActiveState.Generic);
            PuppetMaster.WaitToDo(FPI.instance.showDebrief0, 50, "showDebrief0", ActiveState.Generic);
            PuppetMaster.WaitToDo(FPI.instance.showDebriefCollector, 70, "showDebrief", ActiveState.Generic);
        }
        else if (FPI.sessionStats.currentMode == "Explosive Goat"
            || FPI.sessionStats.currentMode == "Team Explosive Goat")
        {
            UI.getPage("pop_finish2").show();
            PuppetMaster.WaitToDo(FPI.instance.showDebrief0, 50, "showDebrief0", ActiveState.Generic);
            PuppetMaster.WaitToDo(FPI.instance.showDebriefBomb, 70, "showDebrief", ActiveState.Generic);
        }
        else
        {
            UI.getPage("pop_finish").show();
            PuppetMaster.WaitToDo(() => { GameMaster.gameState = ActiveState.Interface; }, 270, ActiveState.Generic);
            PuppetMaster.WaitToDo(FPI.instance.showDebrief0, 200, "showDebrief0", ActiveState.Generic);
            PuppetMaster.WaitToDo(FPI.instance.showDebrief, 220, "showDebrief", ActiveState.Generic);
        }
        

        AudioController.StopMusic();

        // The "destroyRemains" event is raised 4 after the finish starts.
        PuppetMaster.WaitToDo(() => { GameMaster.caller.Call("destroyRemains"); AudioController.PauseMusic(0f); }, 4, ActiveState.Generic);

        AudioController.Play("ui_finishstinger_000");





        // The token on pop_finish is set in every mode from the level's systemName, e.g.
        // "winToken_level_05_underwater".
        UI.getPage("pop_finish").transform.FindChild("token").GetComponent<tk2dSprite>().SetSprite("winToken_" + FPI.currentInfo.systemName);
    }

    void continueFinishGame0()
    {
        bool extraTime = (FPI.sessionStats.currentMode == "Collector" || FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat");
        // Collector and both bomb modes wait 0x32 before continueFinishGame; other modes wait
        // 0xc8.
        PuppetMaster.getStaticPuppet(ActiveState.Generic).WaitToDo(continueFinishGame, extraTime ? 0x32 : 0xc8, "finishDashUpBegin");
        GameMaster.caller.Call("finishGame1");

    }
    void continueFinishGame()
    {
        GameMaster.gameState = ActiveState.Interface;
        GameMaster.caller.Call("allDashUp");
    }

    public void destroy()
    {
        // Undoes init's setup: clears targets and the ranker, ends the level, drops static
        // references, cancels pending "spawnBonus" timers and removes the propagation callback.
        BonusTarget.wipeTargets();
        GameRanker.instance.clean();
        PlayerManager.endLevel();
        AdjustmentCamera.instance.associatedCam = null;
        FollowingGoatTeam.inst = null;
        PuppetMaster.StopWaitToDo("spawnBonus");
        PuppetMaster.SetUpdate(null, "updatePorpagation");
		

    }

    internal void spawnPlayer(int player, bool isAI)
    {
        // Each call asks for a start spawn point anew; human players load MainChars/MainChar and
        // AI players load MainChars/AI Char.
        SpawnPoint sp=SpawnPoint.spawnPointStart();

        GameObject o;
		if (!isAI) {
			o = (GameObject)GameObject.Instantiate(Resources.Load("MainChars/MainChar"));
		} else {
			o = (GameObject)GameObject.Instantiate(Resources.Load("MainChars/AI Char"));
		}
        
        MainChar mainChar = o.GetComponent<MainChar>();
        mainChar.setPlayer(player);
        sp.spawnForStart(mainChar);
        PlayerManager.addChar(mainChar);
        // Underwater Collector gives each character an "ElecBall" bubble one unit lower in z than
        // the spawn point, kept in bubbleWhenLand; inGameplayNow is true only around that
        // instantiate.
        if (FPI.currentInfo.systemName == "level_05_underwater" && FPI.sessionStats.currentMode == "Collector")
        {
            GameMaster.inGameplayNow = true;
            TrappingBubble tb = ((GameObject)Pooled.instantiate("ElecBall")).GetComponent<TrappingBubble>();
            GameMaster.inGameplayNow = false;
            Vector3 v = sp.transform.position;
            v.z--;
            tb.transform.position = v;
            o.GetComponent<MainChar>().bubbleWhenLand = tb;


        }
        else
        {
            // Every other level and mode clears bubbleWhenLand explicitly.
            o.GetComponent<MainChar>().bubbleWhenLand = null;
        }
    }



    internal void targetTouched()
    {
    }

    internal void showAllBonuses()
    {
    }

    internal void beginNewPowerup()
    {
        if (FPI.sessionStats.currentMode == "Explosive Goat"
            || FPI.sessionStats.currentMode == "Team Explosive Goat")
        {
            return;
        }
        // Bomb modes returned above. With 4 characters l = 2, the range is 880–1860, avg 1370 and
        // the bounds 1096 and 1644; a previous delay under 1096 raises the floor to 1370, and one
        // over 1644 lowers the ceiling to 1370.
        int l = PlayerManager.allChars.Length - 2;
        int mn = 1000 - (l * 60);
        int mx = 2100 - (l * 120);
        int avg = (int)((mx + mn) * 0.5f);
        int puc = (int)((mx + mn) * 0.4f);
        int pas = (int)((mx + mn) * 0.6f);

        if (prevPowerUpSpawnTime < puc)
        {
            mn = avg;
        }
        else if (prevPowerUpSpawnTime > pas)
        {
            mx = avg;
        }

        int nextTime;
        nextTime = UnityEngine.Random.Range(mn, mx);
            
        // A frequency above 1 divides the roll, while 0 or 1 leaves it alone; the 0.88 factor then
        // shortens it, so a roll of 1500 at frequency 1 gives 1320.
        if (GameMaster.mainStats.powerupFrequency > 1)
        {
            nextTime /= GameMaster.mainStats.powerupFrequency;
        }

        nextTime = (int)(nextTime * 0.88f);
        

        prevPowerUpSpawnTime = nextTime;

        // Kept in prevPowerUpSpawnTime for the next call and queued under "spawnBonus".
        PuppetMaster.WaitToDo(() => { spawnBonus(); }, nextTime, "spawnBonus");
    }
    #endregion
}
