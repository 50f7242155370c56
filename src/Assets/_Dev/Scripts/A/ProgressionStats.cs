/*
 * Progression save data kept as a component on the stats object: per-level entries plus unlock and
 * display lists.
 */
using UnityEngine;
using System.Collections.Generic;
public class ProgressionStats : MonoBehaviour
{
    /// <summary>
    /// Defaults, each at state 0; LevelInfo.myStat finds entries by systemName, so a level missing
    /// from this array gets null there.
    /// </summary>
    public LevelStats[] levels = new LevelStats[]
                                     {
                                        new LevelStats().Set("random", 0),
                                        new LevelStats().Set("level_01_toto", 0),
                                        new LevelStats().Set("level_02_tigertrap", 0),
                                        new LevelStats().Set("level_03_mine", 0),
                                        new LevelStats().Set("level_04_jungle", 0),
                                        new LevelStats().Set("level_05_underwater", 0),
                                        new LevelStats().Set("level_06_volcano", 0),
                                        new LevelStats().Set("level_13_BreedingNest", 0),
                                        new LevelStats().Set("level_10_teleport", 0)
                                     };

    public bool alreadyPlayed;
    public bool setScreen;
    public int version;
    public int progressToUnlockCameo;

    public bool unlockedGame;
    public List<string> unlockKeys = new List<string>();
    public List<string> cameoUnlockKeys = new List<string>();
    public List<string> newList = new List<string>();
    public List<string> played = new List<string>();
    public List<string> medalsShown = new List<string>();
}
