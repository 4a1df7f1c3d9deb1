/*
 * Plays whole levels through Play.Do, whose steps (touch, wait, tap, key, event) drive the scene
 * and return a text log for the tests to search. Play.Level loads a level. PlayerPrefs keys hold
 * what the game saves: stars per level, score, progress, current level and the ads setting. The
 * last tests cover Google Play reporting, the win stars and the ball collect trigger directly.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Finishing after 1, 7, 12 or 20 seconds saves 3, 2, 1 or 0 stars as "n_3" under "1G", and the
    /// score key gets the same count.
    /// </summary>
    [Theory]
    [InlineData("1", "3_3", 3)]
    [InlineData("7", "2_3", 2)]
    [InlineData("12", "1_3", 1)]
    [InlineData("20", "0_3", 0)]
    public void ReachingTheFinishSavesStarsByTimeAndShowsTheWin(string seconds, string stars, int score)
    {
        Play.Level(1);
        Assert.NotNull(Engine.Named("Level(Clone)"));
        Assert.Contains("LevelNumber active, text 1", Play.Do("show LevelNumber"));
        Play.Do("wait " + seconds, "touch Ball Finish", "wait 0.7");
        Assert.Equal(stars, PlayerPrefs.GetString("1G"));
        Assert.Equal(score, PlayerPrefs.GetInt("score"));
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));
        // At 0.7 s after the finish the win panel is still hidden while the finish animates; it
        // appears by 0.8 s.
        Assert.False(Play.Active("PanelWin"));
        Assert.False(Play.Active("HintHand"));
        Assert.True(Engine.Named("Finish").GetComponent<Animator>().enabled);
        Play.Do("wait 0.1");
        Assert.True(Play.Active("PanelWin"));
        // With zero stars the star animator's last trigger is the empty string rather than "0_3".
        Assert.Equal(score == 0 ? "" : stars, GameManager.Instance.starAnimator.triggers.Last());
    }

    [Fact]
    public void DeathOrFallingShowsTheLosePanelAndItsButtonsLoadTheirScenes()
    {
        Play.Level(1);
        Play.Do("touch Ball Death");
        Assert.True(Play.Active("PanelLose"));
        Assert.Null(Engine.Named("Ball"));
        Play.Do("tap LoseRestart");
        Assert.False(Play.Active("PanelLose"));
        // Moving the ball to y = -3 counts as a fall and brings back the lose panel within 0.1 s.
        Engine.Named("Ball").transform.position = new Vector3(0, -3);
        Play.Do("wait 0.1");
        Assert.True(Play.Active("PanelLose"));
        Play.Do("tap LoseList");
        Assert.Equal("ChoseLvl", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NextLevelReloadsWithAnInterstitialEverySecondTimeUnlessPremium()
    {
        // Each call wins the level and taps Next, so four calls take level 1 to 5. The
        // interstitial appears on the second call only. The fourth would be due, but setting ads
        // to 50 suppresses it.
        string Next() => Play.Do("touch Ball Finish", "wait 1", "tap WinNext");
        Play.Level(1);
        Assert.DoesNotContain("Interstitial", Next());
        Assert.Contains("LevelNumber active, text 2", Play.Do("show LevelNumber"));
        Assert.Contains("Interstitial ad", Next());
        Assert.DoesNotContain("Interstitial", Next());
        PlayerPrefs.SetInt("ads", 50);
        Assert.DoesNotContain("Interstitial", Next());
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void HintNeedsLevelFourAndNetworkAndFollowsTheVideoUnlessPremium()
    {
        // The bulb stays locked below level 4. On level 4, watching the video shows the hint and
        // hides the hint panel, and the hint is gone after 3 s.
        Play.Level(3);
        Assert.Contains("Bulb is locked", Play.Do("tap Bulb"));
        Play.Level(4);
        Assert.Contains("Video ad rewardedVideo shown", Play.Do("tap Bulb", "tap Watch"));
        Assert.True(Play.Active("Hint"));
        Assert.False(Play.Active("HintPanel"));
        Play.Do("wait 3");
        Assert.False(Play.Active("Hint"));

        PlayerPrefs.SetInt("ads", 50);
        Assert.DoesNotContain("Video ad", Play.Do("tap Bulb", "tap Watch"));
        Assert.True(Play.Active("Hint"));
        // Without network the bulb is locked again, even on level 4 with ads at 50.
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Contains("Bulb is locked", Play.Do("key escape", "tap Level4", "tap Bulb"));
    }

    [Fact]
    public void WinningLevelTenUnlocksItsAchievementAndTheButtonsShowWhatWasReported()
    {
        Play.Level(10);
        Play.Do("touch Ball Finish", "wait 1", "tap WinList");
        var shown = Play.Do("tap Leaderboard", "tap Achievements");
        // Winning level 10 right away earns 3 stars, which is the total on the leaderboard. The
        // level's achievement is reported at 100%.
        Assert.Contains("Leaderboard LEADERBOARD_ID: 3", shown);
        Assert.Contains("ACHIEVEMENT_LEVEL_10_ID 100%", shown);
    }

    [Fact]
    public void GooglePlayGamesScriptStartsThePlatformAndReportsScores()
    {
        Play.Fresh();
        Play.Add<GooglePlayGamesScript>();
        Host.Frames(0);
        // The user is authenticated before the report, and the score then appears in the
        // platform's scores under the given board name.
        Social.localUser.Authenticate(success => { });
        GooglePlayGamesScript.AddScoreToLeaderboard("board", 7);
        Assert.Equal(7, PlayGamesPlatform.Instance.scores["board"]);
    }

    [Fact]
    public void WinStarsArePushedAlongTheirUpAndEachSoundPlaysBriefly()
    {
        Play.Level(1);
        // Turning ThreeLeft to 60 degrees tilts its up vector to about (-0.87, 0.5), so its star
        // gets x ≈ -260. That star is the only one past -200, and two others stay between -100 and
        // -200.
        Engine.Named("ThreeLeft").transform.rotation = Quaternion.Euler(0, 0, 60);
        Play.Do("event StarAnim ThrowStars", "event StarAnim ThrowStarsTwo", "event StarAnim ThrowStarsThree");
        var stars = Engine.All<StarScript>().ToList();
        Assert.Equal(9, stars.Count);
        Assert.All(stars, s => Assert.Equal((s.transform.up * 300).ToString(), s.rb.totalForce.ToString()));
        Assert.Equal(3, stars.Count(s => s.rb.totalForce.x < -100));
        Assert.Single(stars, s => s.rb.totalForce.x < -200);
        Play.Do("event StarAnim PlaySound 1");
        Assert.True(Play.Active("StarSound1"));
        Play.Do("wait 1.2");
        Assert.False(Play.Active("StarSound1"));
    }

    [Fact]
    public void BallCollectTriggerShowsTheRunningGamesWinPanel()
    {
        Play.Level(1);
        // The trigger is added to a running level, so the win panel shown is the game's own.
        var trigger = Play.Add<BallCollectTrigger>();
        trigger.ball = Engine.Named("Ball");
        Play.Enter(trigger, "ball");
        Host.Frames(0);
        Assert.True(Play.Active("PanelWin"));
        Assert.Null(Engine.Named("Ball"));
    }
}
