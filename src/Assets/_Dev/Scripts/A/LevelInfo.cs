/*
 * Describes one level and registers its shown name against its system name in a static map; myStat
 * finds the level's saved stats by system name.
 */
using System.Collections.Generic;

public class LevelInfo
{
    public string systemName;
    public string shownName;
    public int[] medalScores;
    public string key;
    public int defaultState;

    public static Dictionary<string, string> shownNameToSystemName = new Dictionary<string, string>();

    public LevelInfo(string systemName, string shownName, int[] medalScores, string key, int defaultState = 0)
    {
        this.systemName = systemName;
        this.shownName = shownName;
        this.medalScores = medalScores;
        this.key = key;
        this.defaultState = defaultState;
        // A later level with the same shown name overwrites the entry.
        shownNameToSystemName[shownName] = systemName;
    }

    public LevelStats myStat()
    {
        var levels = Master.stats.progressionStats.levels;
        int k = levels.Length;
        // Scanning from the end, the last match wins; returns null when none matches.
        while(0 < k--)
        {
            if (levels[k].systemName == systemName)
            {
                return levels[k];
            }
        }
        return null;
    }
}
