// Stand-in for the Google Play Games plug-in (sign-in and leaderboards). The service is not rebuilt:
// sign-in and scores go through the engine stand-in's Social, and the leaderboard UI is printed.
using System;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config)
        {
            Instance = new PlayGamesPlatform();
        }

        // Social already answers for this platform here, so there is nothing to switch over.
        public static void Activate()
        {
        }

        public void ShowLeaderboardUI(string id)
        {
            Console.WriteLine("leaderboard " + id + ": " + (Social.best.TryGetValue(id, out long score) ? "local player " + score : "no scores"));
        }
    }
}
