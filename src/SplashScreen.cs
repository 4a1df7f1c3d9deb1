/*
 * Runs at startup: sets landscape orientation, activates Google Play Games, asks the local user to
 * authenticate, applies the saved music setting and then loads scene 1. The sound object survives
 * that load, so StopMusic and StartMusic, reached through Instance, can still toggle it.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.SceneManagement;
using GooglePlayGames.BasicApi;

public class SplashScreen : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is assigned before any Start runs.
    /// </summary>
    public static SplashScreen Instance { get; set; }
    public GameObject sound;
    private static Action<bool> sf;
    private static Action<bool> sg;
    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        SignIn();
        // A saved music value of 1 keeps the sound off; an unset key reads as 0, so the music
        // plays by default.
        if(PlayerPrefs.GetInt("music") == 1)
        {
            sound.SetActive(false);
        }
        DontDestroyOnLoad(sound);
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log(success ? "Działa" : "Nie działa");
            return;
        });
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
        PlayGamesPlatform.Activate();
        Social.CreateLeaderboard();
        SceneManager.LoadScene(1);

    }

    private void SignIn()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
        PlayGamesPlatform.Activate();
        Social.CreateLeaderboard();
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log(success ? "logged" : "not logged");
        });
    }
    public void StopMusic()
    {
        sound.SetActive(false);
    }
    public void StartMusic()
    {
        sound.SetActive(true);
    }
}
