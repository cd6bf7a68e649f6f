/// <summary>
/// A plain class, not a MonoBehaviour, like GameManager. The selection screen sets currentLevel, and
/// the GamePlay scene reads its goals.
/// </summary>
public class LevelManager
{
    private static LevelManager instance;
    public Level currentLevel = new Level();

    public static LevelManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LevelManager();
            }
            return instance;
        }
    }
}

/// <summary>
/// One level's goals; only the enabled ones count. Time is the limit in seconds, Killed the kills
/// that win, Score the score that wins, Escaped the escapes that lose.
/// </summary>
[System.Serializable]
public class Level
{
    public bool isEnableTime;
    public int Time;
    public bool isEnableKilled;
    public int Killed;
    public bool isEnableScore;
    public int Score;
    public bool isEnableEscaped;
    public int Escaped;
}
