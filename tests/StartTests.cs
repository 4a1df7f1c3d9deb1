using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashSignsInAndLoadsMenuWithSavedMusicOff()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("music", 1);
        Host.Start();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(Social.localUser.authenticated);
        Assert.False(Engine.Named("BackgroundMusic").activeSelf);
        Assert.Equal("mute_off", Engine.Named("Music").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }
}
