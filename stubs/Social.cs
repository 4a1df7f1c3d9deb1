// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and for
// Google Play Games (GooglePlayGames). No server is reached: sign-in succeeds for a local
// player, and scores and achievement progress are kept in memory once signed in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static ILeaderboard CreateLeaderboard() => Active.CreateLeaderboard();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        ILeaderboard CreateLeaderboard();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ILeaderboard { }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    // Only so that the scripts' using directive resolves; they call nothing here.
    public class GameCenterPlatform { }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
    using UnityEngine;

    public class PlayGamesPlatform : ISocialPlatform, ILocalUser, ILeaderboard
    {
        public static PlayGamesPlatform Instance { get; internal set; }
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        /// <summary>
        /// The configuration is ignored here, while Google Play Games sets the client up from it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance ??= new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Instance ??= new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            // Answers before Authenticate returns, while the real sign-in calls back once it
            // finishes.
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // The last score reported replaces the one kept, even if it is lower; a Google Play
            // Games leaderboard keeps the player's best.
            if (authenticated) scores[board] = score;
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated) achievements[achievementID] = progress;
            callback(authenticated);
        }

        public ILeaderboard CreateLeaderboard() => this;

        public void ShowLeaderboardUI(string board) => Console.WriteLine("Leaderboard " + board + ": " + (scores.TryGetValue(board, out var s) ? s : 0));

        public void ShowAchievementsUI() => Console.WriteLine("Achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}
