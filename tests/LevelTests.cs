/*
 * Plays levels with chosen goals through the text commands and checks the status line: which
 * dialog ends each level, how the goal label and the countdown read, and what progress a win
 * stores.
 */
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
        // Two kills reach the goal, but just after them no progress is stored yet.
        Assert.Contains("currentLevel=1 unlocked=1 |", Do("wait 0.1", "kill", "kill"));
        Assert.Contains("dialogs=winDialog |", Do("wait 0.5"));
        // After the win, timeScale 0 makes each frame's scaled delta 0, so timed coroutines stop
        // counting; by now level 2 is current and unlocked.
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

    [Fact]
    public void EscapeLevelIsLostAtItsLimitAndWonByTheClock()
    {
        Play("escaped=2");
        // Both walkers move 1 unit a second. The 0.5 one ends after about 30 of the 36 frames,
        // while the 1 unit one needs 60, so only one escape shows.
        Assert.Contains("mission=1/2 | bullets=10 | dialogs= |", Do("wait 0.1", "walk 0.5", "walk 1", "wait 0.6"));
        Assert.Contains("dialogs=loseDialog |", Do("wait 1"));
        Play("time=1 escaped=2");
        // With a time limit, reaching the end of the clock under the escape limit wins.
        Assert.Contains("dialogs=winDialog |", Do("wait 1.6"));
    }

    [Fact]
    public void TimeLimitEndsEachKindOfLevel()
    {
        Play("time=76");
        Assert.Contains("time=01 : 15 |", Do("wait 0.6"));
        Play("time=1 score=10");
        Assert.Contains("dialogs=winDialog |", Do("wait 0.9", "score 10", "wait 0.7"));
        Play("time=1 score=10");
        Assert.Contains("dialogs=loseDialog |", Do("wait 0.1", "score 9", "wait 1.5"));
        Play("time=1");
        Assert.Contains("dialogs=loseDialog |", Do("wait 1.6"));
        Play("score=10");
        // Without a time goal the clock runs down to 00 : 00 and opens no dialog.
        Assert.Contains("time=00 : 00 | mission=0/10 | bullets=10 | dialogs= |", Do("wait 71"));
    }

    [Fact]
    public void LabelsShowEscapesOverKillsOverScoreAndTheBullets()
    {
        Play("kill=3 score=40");
        // One shot lowers the 10 bullets set by BuildGamePlay to 9.
        Assert.Contains("mission=0/3 | bullets=9 |", Do("wait 0.1", "shoot", "wait 0.1"));
        Play("kill=3 score=40 escaped=5");
        Assert.Contains("mission=0/5 |", Do("wait 0.1"));
    }
}
