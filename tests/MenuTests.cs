/*
 * Drives the menu scene through the Play helpers and the console host, then checks the active
 * scene, PlayerPrefs values, object activity and the host's printed output. Every test starts from
 * Play.Fresh, directly or through Play.Menu or Play.Level, which resets the engine and the static
 * flags. Play.Do runs its commands in order and returns all their output together.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashSignsInAndLoadsMenuWithSavedMusicOff()
    {
        Play.Fresh();
        // A stored music value of 1 means muted, so startup should leave the background music off
        // and show the mute_off sprite.
        PlayerPrefs.SetInt("music", 1);
        Host.Start();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(Social.localUser.authenticated);
        Assert.False(Play.Active("BackgroundMusic"));
        Assert.Contains("sprite mute_off", Play.Do("show Music"));
    }

    [Fact]
    public void MusicButtonMutesAndUnmutes()
    {
        Play.Menu();
        // From the default, where music plays, the first tap mutes and stores 1, and the second
        // tap restores 0.
        Assert.Contains("sprite mute_off", Play.Do("tap Music", "show Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.False(Play.Active("BackgroundMusic"));
        Assert.Contains("sprite mute_on", Play.Do("tap Music", "show Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(Play.Active("BackgroundMusic"));
    }

    [Fact]
    public void PanelsLockTheButtonsGamesOpensStoreAndEscapeQuits()
    {
        Play.Menu();
        // While a panel is open, the other buttons stay locked and report it instead of acting.
        Assert.Contains("Start is locked", Play.Do("tap Premium", "tap Start"));
        Assert.True(Play.Active("PremiumPanel"));
        Assert.Contains("Open https://play.google.com/store/search?q=pub%3AExample%20Studio&c=apps", Play.Do("tap ClosePremium", "tap Games"));
        Assert.False(Play.Active("PremiumPanel"));
        Assert.Contains("Music is locked", Play.Do("tap Rate", "tap Music"));
        Assert.True(Play.Active("RatePanel"));
        Assert.Null(Engine.Named("Anim5(Clone)"));
        // Escape on the menu loads the ToQuit scene even while the Rate panel is open.
        Play.Do("key escape");
        Assert.Equal("ToQuit", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackToMenuFromLevelOffersPremiumOnceUnlessPremium()
    {
        Play.Level(1);
        Play.Do("touch Ball Finish", "wait 1", "tap WinMenu");
        Assert.True(Play.Active("PremiumPanel"));
        // Here escape leaves the Menu scene loaded and the premium panel closed.
        Play.Do("tap Start", "key escape");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(Play.Active("PremiumPanel"));
        // An ads value of 50 stands for premium, so the next win offers neither the panel nor the
        // button.
        PlayerPrefs.SetInt("ads", 50);
        Play.Do("tap Start", "tap Level1", "touch Ball Finish", "wait 1", "tap WinMenu");
        Assert.False(Play.Active("PremiumPanel") || Play.Active("Premium"));
    }

    [Fact]
    public void AnimationEndSpawnsTheNextIntroInOrder()
    {
        Play.Menu();
        // Each intro's Destroy event removes its clone and spawns the next one in order.
        Play.Do("event Anim5(Clone) Destroy", "event Anim6(Clone) Destroy");
        Assert.Null(Engine.Named("Anim5(Clone)"));
        Assert.Null(Engine.Named("Anim6(Clone)"));
        // After Anim7 ends, the sequence wraps back to Anim0.
        Play.Do("event Anim7(Clone) Destroy");
        Assert.True(Play.Active("Anim0(Clone)"));
    }

    [Fact]
    public void NoAdsPurchaseChangesNothingUnpaidAndUnlocksEveryLevelWhenPaid()
    {
        Play.Menu();
        Assert.Contains("OnPurchaseFailed", Play.Do("tap Premium", "tap Buy"));
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
        Assert.True(Play.Active("Premium"));

        // With the store paying, a purchase sets ads and progress to 50, hides all premium UI and
        // unlocks every level.
        UnityPurchasing.storePays = true;
        Play.Do("tap Buy");
        Assert.Equal(50, PlayerPrefs.GetInt("ads"));
        Assert.Equal(50, PlayerPrefs.GetInt("progress"));
        Assert.False(Play.Active("Prem") || Play.Active("Premium") || Play.Active("PremiumPanel"));
        Assert.Contains("Level51 active, interactable", Play.Do("tap Start", "show Level51"));
        Assert.False(Play.Active("Lock50"));
    }
}
