// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and Google Play
// Games' PlayGamesPlatform: a local sign-in (it always succeeds) and leaderboard service that the host
// and tests set up through SocialStandIn and read back from it. Callbacks are called right away;
// sign-in, reports and the leaderboard UI are logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
    }

    public interface IScore
    {
        long value { get; }
        string formattedValue { get; }
        string userID { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public class UserProfile : IUserProfile
    {
        public UserProfile(string id, string userName, Texture2D image)
        {
            this.id = id; this.userName = userName; this.image = image;
        }
        public string userName { get; set; }
        public string id { get; set; }
        public Texture2D image { get; set; }
    }

    public class LocalUser : UserProfile, ILocalUser
    {
        public LocalUser() : base("local", "Player", new Texture2D(1, 1)) { }
        public IUserProfile[] friends { get; private set; } = new IUserProfile[0];

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: sign-in as " + userName);
            callback(true);
        }

        public void LoadFriends(Action<bool> callback)
        {
            friends = SocialStandIn.Friends.ToArray<IUserProfile>();
            callback(true);
        }
    }

    public class Score : IScore
    {
        public Score(string userID, long value)
        {
            this.userID = userID; this.value = value;
        }
        public long value { get; set; }
        public string formattedValue { get { return value.ToString(); } }
        public string userID { get; set; }
    }

    // What the host and tests set, and what the game asked for.
    public static class SocialStandIn
    {
        public static LocalUser LocalUser = new LocalUser();
        public static readonly List<UserProfile> Friends = new List<UserProfile>();
        // Leaderboard id -> scores on it (friends' as the host sets them, the local user's as reported).
        public static readonly Dictionary<string, List<Score>> Leaderboards = new Dictionary<string, List<Score>>();
        public static readonly List<(string leaderboardId, long score)> ReportedScores = new List<(string, long)>();
        public static readonly List<(string achievementId, double percent)> ReportedProgress = new List<(string, double)>();
        public static int LeaderboardUIShown;

        // Sets a user's score on a board, replacing any earlier one.
        public static void SetScore(string leaderboardId, string userId, long value)
        {
            List<Score> board = Board(leaderboardId);
            board.RemoveAll(s => s.userID == userId);
            board.Add(new Score(userId, value));
        }

        public static List<Score> Board(string leaderboardId)
        {
            List<Score> board;
            if (!Leaderboards.TryGetValue(leaderboardId, out board)) Leaderboards[leaderboardId] = board = new List<Score>();
            return board;
        }

        public static void Reset()
        {
            LocalUser = new LocalUser();
            Friends.Clear(); Leaderboards.Clear(); ReportedScores.Clear(); ReportedProgress.Clear();
            LeaderboardUIShown = 0;
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        // Unity's default platform is a local one; here the same local stand-in serves both.
        public static ISocialPlatform Active { get; set; } = GooglePlayGames.PlayGamesPlatform.Instance;
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return SocialStandIn.LocalUser; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            SocialStandIn.ReportedScores.Add((board, score));
            Debug.Log("Social: score " + score + " reported to " + board);
            Score best = SocialStandIn.Board(board).Find(s => s.userID == localUser.id);
            // Only a higher score replaces the local user's entry. The callback gets true in every
            // case, whereas Unity's platforms pass false when a report fails.
            if (best == null || best.value < score) SocialStandIn.SetScore(board, localUser.id, score);
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            // No achievement state is kept: progress is only recorded and logged, so
            // ShowAchievementsUI has nothing to show and no call reads it back.
            SocialStandIn.ReportedProgress.Add((achievementID, progress));
            Debug.Log("Social: achievement " + achievementID + " at " + progress + "%");
            callback(true);
        }

        // The board's scores, best first.
        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            callback(SocialStandIn.Board(leaderboardID).OrderByDescending(s => s.value).ToArray());
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Social: achievements UI asked for");
        }

        public void ShowLeaderboardUI()
        {
            SocialStandIn.LeaderboardUIShown++;
            Debug.Log("Social: leaderboard UI asked for" + string.Concat(SocialStandIn.Leaderboards.Select(b => "; " + b.Key + ": "
                + string.Join(", ", b.Value.OrderByDescending(s => s.value).Select(s => s.userID + " " + s.value)))));
        }
    }
}
