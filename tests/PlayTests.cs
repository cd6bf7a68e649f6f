/*
 * Drives the GamePlay scene frame by frame and checks the status line. It covers which tutorial
 * image and HUD objects show, how hold breath changes timeScale and the bar, and how long the
 * head-shot banner lasts. It also checks which sounds play and how pausing and the leave buttons
 * set timeScale.
 */
using Xunit;

/// <summary>
/// What the player does inside a level: the tutorial, hold breath, head shots, pause and the
/// buttons out, with the level's sounds.
/// </summary>
public class PlayTests : Player
{
    [Fact]
    public void TutorialGoesStepByStep()
    {
        // GameManager starts in tutorial mode.
        string start = Do("load GamePlay", "wait 3.9");
        // 3.9 s is 234 frames, and no tutorial image is up yet; 0.2 s more brings image 0.
        Assert.Contains("tutorial= | hud=tutorialSkip,dummyTargetParent |", start);
        Assert.Contains("Sounds=no", start);
        Assert.Contains("tutorial=0 |", Do("wait 0.2"));
        // turn sets the camera's yaw: 25° keeps image 0 up and -35° hides it.
        Assert.Contains("tutorial=0 |", Do("turn 25", "wait 0.1"));
        Assert.Contains("tutorial= |", Do("turn -35", "wait 0.1"));
        Assert.Contains("tutorial=1 |", Do("wait 3"));
        // step moves the tutorial straight to a later step.
        Assert.Contains("tutorial=2 |", Do("step 3", "wait 3.1"));
        Assert.Contains("tutorial= | hud=shootButton,bulletText,tutorialSkip,dummyTargetParent |", Do("step 4", "wait 0.1"));
        Assert.Contains("tutorial=3 |", Do("wait 3"));
        Assert.Contains("tutorial= | hud=shootButton,bulletText,tutorialPlay,dialog,pauseButton,timerText,dummyTargetParent |", Do("shoot", "wait 0.1"));
        Assert.Contains("tutorial=4 |", Do("wait 3", "wait 3.8"));
        Assert.Contains("tutorial= |", Do("wait 0.2"));
        Assert.Contains("scene=SelectionScene |", Do("tap moveToSelectionTutorial"));
    }

    [Fact]
    public void HoldBreathSlowsTheGameUntilTheBarRefills()
    {
        Play("kill=3");
        Assert.Contains("breath=0 | playing=announcement,holdBreath | timeScale=0.25 |", Do("wait 0.1", "tap onClickProgressBar"));
        // At timeScale 0.25, 5.9 s of frames move the game on by only about 1.48 s, which is why
        // the slowdown still holds.
        Assert.Contains("timeScale=0.25 |", Do("wait 5.9"));
        Assert.DoesNotContain("breath=0 |", Do("tap onClickProgressBar"));
        Assert.Contains("playing=announcement | timeScale=1 |", Do("wait 0.1"));
        // The bar is full again within 1.6 s of normal time, and a tap can then slow the game
        // again.
        Assert.Contains("breath=1 |", Do("wait 1.6"));
        Assert.Contains("timeScale=0.25 |", Do("tap onClickProgressBar"));
    }

    [Fact]
    public void HeadShotBannerShowsForHalfASecond()
    {
        Play("kill=3");
        // 0.45 s is 27 frames, short of the half second; 0.1 s more makes 33 frames, past it.
        Assert.Contains("headshot=on |", Do("wait 0.1", "headshot", "wait 0.45"));
        Assert.Contains("headshot=off |", Do("wait 0.1"));
    }

    [Fact]
    public void LevelDropsTheMenuMusicAndSoundsTheSirenAfterTheAnnouncement()
    {
        Play("kill=3");
        string level = Do("wait 4.9");
        Assert.Contains("playing=announcement |", level);
        // LoadScene spares the kept MainMusic, so its absence here comes from the level itself.
        Assert.Contains("MainMusic=no Sounds=yes", level);
        Assert.Contains("playing=announcement,siran |", Do("wait 0.2"));
    }

    [Fact]
    public void BackKeyAndPauseButtonFreezeTheLevelUntilResumed()
    {
        Play("kill=3");
        Do("wait 0.1");
        // press holds Escape for one frame only; the key and the button must give the same pause
        // and resume.
        foreach (string pause in new[] { "press Escape", "tap gamePause" })
        {
            string paused = Do(pause);
            Assert.Contains("dialogs=pauseDialog |", paused);
            // All sounds stop while paused, and only the siran starts again on resume.
            Assert.Contains("playing= | timeScale=0 |", paused);
            string resumed = Do("tap gameResume");
            Assert.Contains("dialogs= |", resumed);
            Assert.Contains("playing=siran | timeScale=1 |", resumed);
        }
    }

    [Theory]
    [InlineData("moveToSelection", "SelectionScene")]
    [InlineData("moveToHome", "MainMenu")]
    [InlineData("moveToNextLevel", "SelectionScene")]
    public void ButtonsLeaveTheFrozenLevel(string button, string scene)
    {
        Play("kill=3");
        // Time.timeScale is static and no load resets it, so timeScale=1 shows that the button
        // itself lifted the freeze.
        string left = Do("wait 0.1", "tap gamePause", "tap " + button);
        Assert.Contains("scene=" + scene + " |", left);
        Assert.Contains("timeScale=1 |", left);
    }
}
