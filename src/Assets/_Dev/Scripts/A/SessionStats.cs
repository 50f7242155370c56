/*
 * Settings and flags for the current play session. The constructor sets match defaults. newSession
 * clears event flags and counters once a session has begun, leaving rules such as point goals,
 * difficulty and item switches as they were.
 */
using System.Collections.Generic;
using UnityEngine;
public class SessionStats
{
    public int numPointsToGet;
    public int[] numPointsToGetArray;
    public int numMatchesToWin;
    public int powerupFrequency;
    public Dictionary<string, bool> itemSwitch;

    public string currentMode;

    public bool headHunter;
    public int stealingCross;
    public int magnets;
    public int gameObjectNumToDelete;
    public int numMatchesToWinBomb;
    public int numMatchesToWinBombHeadHunt;
    public int pointsToGetIndex;
    public int aiDifficulty;
    public int selectLevelMode;
    public int selectLevelModeExplosive;

    public bool attractMode;
    public bool demoMode;
    public bool showdown;
    public bool eventTournamentMini;
    public bool eventTournamentFinal;

    public bool isRandom;
    public bool began;

    public SessionStats()
    {
        numPointsToGet = 3000;
        // Goals in steps of 500 from 1000 to 5000; the default 3000 is index 4.
        numPointsToGetArray = new int[] { 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000 };
        numMatchesToWin = 2;
        // Every listed item starts enabled.
        itemSwitch = new Dictionary<string, bool>() { {"ReverseMagnet",true},
                                                                   {"SuperToto",true},
                                                                   {"Bleeding",true},
                                                                   {"Magnet",true},
                                                                   {"Seeker",true},
                                                                   {"Bomb",true},
                                                                   {"Aura",true},
                                                                   {"PiggyBank",true},
                                                                   {"StealingCross",true}};
        headHunter = true;
        numMatchesToWinBomb = 3;
        numMatchesToWinBombHeadHunt = 5;
        aiDifficulty = 3;
        // demoMode follows Master.eventMode at creation and at each newSession.
        demoMode = Master.eventMode;
    }

    public void newSession(bool resetStatsOnly = false)
    {
        // Returns unless began is true, so a second call in a row does nothing; began is cleared
        // here and is not set anywhere in this class.
        if(!began) { return; }
        began = false;;
        demoMode = Master.eventMode; Debug.Log("Just changed DemoMode to: " + Master.eventMode + " (from newSession itself)");
        showdown = false;
        eventTournamentMini = false;
        eventTournamentFinal = false;
        attractMode = false;
        PlayerStats.totalTime = 0;
        PlayerStats.numGames = 0;
        stealingCross = magnets = 0;
        gameObjectNumToDelete = 0;
        // Going through Master.caller starts Master if it has not run yet.
        Master.caller.Call("reset");
        PlayerManager.newSession();

    }

}
