// Stand-ins for Unity Ads (UnityEngine.Advertisements), Unity Monetization (UnityEngine.Monetization)
// and Google Play Games (GooglePlayGames): no network, no account; each prints what it does. Not their makers' code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Console.WriteLine($"ads: initialized for {gameId}");
        }

        public static bool IsReady(string placementId) => initialized;

        public static class Banner
        {
            public static void Show(string placementId) => Console.WriteLine($"ads: banner {placementId} shown");
        }
    }
}

namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public class ShowAdCallbacks
    {
        public Action<ShowResult> finishCallback;
    }

    public class PlacementContent
    {
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        // The player leaves the video as the host said: Finished unless told otherwise.
        public void Show(ShowAdCallbacks options)
        {
            var result = Host.nextAd;
            Host.nextAd = ShowResult.Finished;
            Console.WriteLine($"ads: video {result}");
            options.finishCallback(result);
        }
    }

    public static class Monetization
    {
        static bool initialized;
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static PlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent();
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

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static Dictionary<string, List<long>> boards = new();
        public static PlayGamesPlatform Instance { get; } = new();
        public ILocalUser localUser => this;

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
        }

        public static void Activate() => Social.Active = Instance;

        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("play games: signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            boards.TryAdd(board, new List<long>());
            boards[board].Add(score);
            Console.WriteLine($"play games: reported {score} to {board}");
            callback(true);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine($"play games: leaderboard {board}: {string.Join(", ", boards.GetValueOrDefault(board, new List<long>()).OrderByDescending(s => s))}");
    }
}
