// Stand-in for the Google Play Games sign-in and achievements service: no server is reached. Once
// activated it is Social.Active; its local user signs in at once, and every report or UI call
// prints the id and value it got and answers true.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in succeeds at once every time; the real one can fail or be cancelled.
            authenticated = true;
            callback(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }
        public static bool DebugLogEnabled { get; set; }

        public ILocalUser localUser { get; } = new PlayGamesLocalUser();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(ILocalUser user, Action<bool> callback)
        {
            user.Authenticate(callback);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Answer("ReportProgress " + achievementID + " " + progress, callback);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Answer("ReportScore " + board + " " + score, callback);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            Answer("IncrementAchievement " + achievementID + " " + steps, callback);
        }

        public void ShowAchievementsUI() { Console.WriteLine("PlayGames: ShowAchievementsUI"); }
        public void ShowLeaderboardUI() { Console.WriteLine("PlayGames: ShowLeaderboardUI"); }

        static void Answer(string call, Action<bool> callback)
        {
            Console.WriteLine("PlayGames: " + call);
            // Every call answers true before it returns; the real service answers later, from its
            // servers, and can answer false.
            callback(true);
        }
    }
}
