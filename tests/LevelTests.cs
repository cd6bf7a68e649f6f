using Xunit;

/// <summary>
/// A level's goals, its countdown and the progress that a win stores.
/// </summary>
public class LevelTests : Player
{
    [Fact]
    public void KillLevelIsWon()
    {
        Play("kill=2");
        Assert.Contains("currentLevel=1 unlocked=1 |", Do("wait 0.1", "kill", "kill"));
        Assert.Contains("dialogs=winDialog |", Do("wait 0.5"));
        string frozen = Do("wait 0.2");
        Assert.Contains("timeScale=0 |", frozen);
        Assert.Contains("currentLevel=2 unlocked=1,2 |", frozen);
    }

    [Fact]
    public void ScoreLevelIsWonByItsOwnScoreOnly()
    {
        Play("score=50");
        Assert.Contains("currentLevel=1 unlocked=1 |", Do("wait 0.1", "score 49"));
        // The next level, played through the selection screen, counts from 0 and answers alone.
        Do("tap moveToSelection", "tap LoadScene", "wait 1");
        Assert.Contains("currentLevel=1 unlocked=1 |", Do("score 1"));
        Assert.Contains("currentLevel=2 unlocked=1,2 |", Do("score 49"));
    }
}
