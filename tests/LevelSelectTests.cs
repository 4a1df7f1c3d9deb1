/*
 * Drives the level select screen from the menu. Tapping Start builds the level grid from saved
 * progress and stars, reports the star total to the leaderboard and unlocks star achievements. The
 * page arrows move the Pages object and store its position in acPos, which survives a trip into a
 * level and back.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelSelectTests
{
    [Fact]
    public void UnlocksUpToProgressShowsSavedStarsAndReportsTheTotal()
    {
        Play.Menu();
        // Progress 2 unlocks levels up to 3. Stars of 3 + 1 give a total of 4, which is shown and
        // reported.
        PlayerPrefs.SetInt("progress", 2);
        PlayerPrefs.SetString("1G", "3_3");
        PlayerPrefs.SetString("2G", "1_3");
        var shown = Play.Do("tap Start", "show Level3", "show Lock3", "show Level4", "show Lock4", "show Stars1", "show Stars2", "show ScoreBox");
        Assert.Contains("Level3 active, interactable", shown);
        Assert.Contains("Lock3 hidden", shown);
        Assert.Contains("Level4 active, locked", shown);
        Assert.Contains("Lock4 active", shown);
        Assert.Contains("Stars1 active, sprite 3_3", shown);
        Assert.Contains("Stars2 active, sprite 1_3", shown);
        Assert.Contains("ScoreBox active, text 4", shown);
        Assert.Equal(4, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID"]);
    }

    [Fact]
    public void ArrowsSlideThePagesAndLevelButtonPlaysThatLevel()
    {
        Play.Menu();
        Assert.Contains("PrevPage is hidden", Play.Do("tap Start", "tap PrevPage"));
        // Each page step moves Pages by 18: five steps reach -90, the last page, and one step back
        // gives -72.
        Play.Do("tap NextPage", "tap NextPage", "tap NextPage", "tap NextPage", "tap NextPage");
        Assert.Equal(-90, Engine.Named("Pages").transform.position.x);
        Assert.Contains("NextPage is hidden", Play.Do("tap NextPage", "tap PrevPage"));
        Assert.Equal(-72, PlayerPrefs.GetInt("acPos"));

        Play.Do("tap Level1");
        Assert.Equal("Scene1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Play.Do("key escape");
        Assert.Equal(-72, Engine.Named("Pages").transform.position.x);
        Play.Do("key escape");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(20, "ACHIEVEMENT_STARS_50_ID")]
    [InlineData(40, "ACHIEVEMENT_STARS_100_ID")]
    [InlineData(50, "ACHIEVEMENT_STARS_150_ID")]
    public void StarTotalUnlocksItsAchievement(int levels, string achievement)
    {
        Play.Menu();
        PlayerPrefs.SetInt("progress", levels);
        // Three stars on every level gives 60, 120 or 150 stars. The achievements table must then
        // hold exactly the one expected key.
        for (int i = 1; i <= levels; i++) PlayerPrefs.SetString(i + "G", "3_3");
        Play.Do("tap Start");
        Assert.Equal(new[] { achievement }, PlayGamesPlatform.Instance.achievements.Keys);
    }
}
