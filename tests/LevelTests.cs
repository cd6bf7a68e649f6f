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
}
