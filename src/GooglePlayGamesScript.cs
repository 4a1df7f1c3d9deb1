/*
 * Configures and activates Google Play Games as the Social platform when the object starts, so
 * later Social calls such as ReportScore, ReportProgress and Authenticate go to it; the methods
 * below only log whether each call succeeded.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class GooglePlayGamesScript : MonoBehaviour
{
    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        Social.CreateLeaderboard();
    }

    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        // The callback runs when the report finishes and only logs the result.
        Social.ReportScore(score, leaderboardId, delegate (bool success) {
            Debug.Log(success ? "dało rade" : "nie dało rady");
            return;
        });
    }

    private void SignIn()
    {
        Social.localUser.Authenticate(delegate (bool success) {
            Debug.Log(success ? "logged" : "not logged");
        });
    }

    public void OnConnectionResponse(bool authenticated)
    {
        Debug.Log(authenticated);
    }

}
