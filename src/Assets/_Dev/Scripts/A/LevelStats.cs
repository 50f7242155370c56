/// <summary>
/// Saved stats for one level; Set fills name and state and returns the same object for inline
/// construction.
/// </summary>
public class LevelStats
{
    public int levelState;
    public int bestScore;
    public int coopBestScore;
    public string systemName;


    public LevelStats()
    {

    }

    public LevelStats Set(string systemName, int levelState)
    {
        this.levelState = levelState;
        this.systemName = systemName;
        return this;
    }
	
	
}
