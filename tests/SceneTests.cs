/*
 * Each test drives its own example process through Player, typing commands and checking only the
 * output of the last command in each Do call for status fields such as slider, scene and ADHight.
 * xUnit builds a new instance for every test and disposes it, so each test starts a fresh process.
 */
using Xunit;

/// <summary>
/// The loading screen and the ads around the levels.
/// </summary>
public class SceneTests : Player
{
    [Fact]
    public void LoadingScreenLoadsGamePlayBehindTheBar()
    {
        // Only the output of the final "wait 0.1" is checked, after the selection scene has
        // settled.
        Assert.Contains("slider=off |", Do("load SelectionScene", "wait 0.1"));
        Assert.Contains("slider=0 |", Do("tap LoadScene", "wait 0.4"));
        Assert.Contains("slider=0.3 |", Do("wait 0.05"));
        Assert.Contains("slider=1 |", Do("wait 0.1"));
        // The scene switches only after the bar has reached 1.
        Assert.Contains("scene=GamePlay |", Do("wait 0.02"));
    }

    [Fact]
    public void AdsStartOnlyOnlineWithTheBannerAndOneInterstitial()
    {
        string menu = Do("net off", "wait 0.1");
        Assert.Contains("Not Reachable", menu);
        Assert.Contains("ADHight=0 |", menu);
        Assert.Contains("ADHight=0 |", Do("net on", "load SelectionScene"));
        Assert.Contains("InitAD\nInterstitial loaded\nscene=MainMenu | timeScale=1 | ADHight=50 |", Do("load MainMenu", "wait 0.1"));
    }

    [Fact]
    public void BannerHeightIsScaledTo720AndZeroWhenHidden()
    {
        Do("wait 0.1");
        Assert.Contains("ADHight=45 |", Do("screen 1440"));
        Assert.Contains("ADHight=0 |", Do("banner hide"));
        Assert.Contains("ADHight=45 |", Do("banner show"));
    }

    [Fact]
    public void LevelEndShowsAnInterstitialOnlyOnline()
    {
        Do("wait 0.1");
        Play("kill=1");
        // Both ad lines must come from the final "wait 0.7", since Do returns only that command's
        // output.
        Assert.Contains("Interstitial shown\nInterstitial loaded\n", Do("wait 0.1", "kill", "wait 0.7"));
        Play("kill=1");
        // The network goes off after the kill but before the wait, so the level end happens
        // offline.
        string offline = Do("wait 0.1", "kill", "net off", "wait 0.7");
        Assert.Contains("Not Reachable", offline);
        Assert.DoesNotContain("Interstitial shown", offline);
    }
}
