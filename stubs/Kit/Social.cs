// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and Google Play
// Games' PlayGamesPlatform: a local sign-in and leaderboard service that the host and tests set up
// through SocialStandIn and read back from it. Callbacks are called right away; sign-in, reports and
// the leaderboard UI are logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
    }

    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
        DateTime date { get; }
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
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
        public UserProfile(string id, string userName, Texture2D image, bool isFriend = true)
        {
            this.id = id; this.userName = userName; this.image = image; this.isFriend = isFriend;
        }
        public string userName { get; set; }
        public string id { get; set; }
        public bool isFriend { get; set; }
        public UserState state { get; set; } = UserState.Online;
        public Texture2D image { get; set; }
    }

    public class LocalUser : UserProfile, ILocalUser
    {
        public LocalUser() : base("local", "Player", new Texture2D(1, 1), false) { }
        public bool authenticated { get; private set; }
        public IUserProfile[] friends { get; private set; } = new IUserProfile[0];

        public void Authenticate(Action<bool> callback)
        {
            authenticated = SocialStandIn.SignInSucceeds;
            Debug.Log("Social: sign-in " + (authenticated ? "as " + userName : "failed"));
            if (callback != null) callback(authenticated);
        }

        public void LoadFriends(Action<bool> callback)
        {
            if (authenticated) friends = SocialStandIn.Friends.ToArray<IUserProfile>();
            if (callback != null) callback(authenticated);
        }
    }

    public class Score : IScore
    {
        public Score(string leaderboardID, string userID, long value)
        {
            this.leaderboardID = leaderboardID; this.userID = userID; this.value = value; date = DateTime.Now;
        }
        public string leaderboardID { get; set; }
        public long value { get; set; }
        public DateTime date { get; set; }
        public string formattedValue { get { return value.ToString(); } }
        public string userID { get; set; }
        public int rank { get; set; }
    }

    // What the host and tests set, and what the game asked for.
    public static class SocialStandIn
    {
        public static bool SignInSucceeds = true;
        public static LocalUser LocalUser = new LocalUser();
        public static readonly List<UserProfile> Friends = new List<UserProfile>();
        // Leaderboard id -> scores on it (friends' as the host sets them, the local user's as reported).
        public static readonly Dictionary<string, List<Score>> Leaderboards = new Dictionary<string, List<Score>>();
        public static readonly List<(string leaderboardId, long score)> ReportedScores = new List<(string, long)>();
        public static readonly List<(string achievementId, double percent)> ReportedProgress = new List<(string, double)>();
        public static int LeaderboardUIShown, AchievementsUIShown;

        // Sets a user's score on a board, replacing any earlier one.
        public static void SetScore(string leaderboardId, string userId, long value)
        {
            List<Score> board = Board(leaderboardId);
            board.RemoveAll(s => s.userID == userId);
            board.Add(new Score(leaderboardId, userId, value));
        }

        public static List<Score> Board(string leaderboardId)
        {
            List<Score> board;
            if (!Leaderboards.TryGetValue(leaderboardId, out board)) Leaderboards[leaderboardId] = board = new List<Score>();
            return board;
        }

        public static void Reset()
        {
            SignInSucceeds = true;
            LocalUser = new LocalUser();
            Friends.Clear(); Leaderboards.Clear(); ReportedScores.Clear(); ReportedProgress.Clear();
            LeaderboardUIShown = AchievementsUIShown = 0;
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
            bool ok = localUser.authenticated;
            if (ok)
            {
                SocialStandIn.ReportedScores.Add((board, score));
                Debug.Log("Social: score " + score + " reported to " + board);
                Score best = SocialStandIn.Board(board).Find(s => s.userID == localUser.id);
                if (best == null || best.value < score) SocialStandIn.SetScore(board, localUser.id, score);
            }
            if (callback != null) callback(ok);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok) SocialStandIn.ReportedProgress.Add((achievementID, progress));
            if (ok) Debug.Log("Social: achievement " + achievementID + " at " + progress + "%");
            if (callback != null) callback(ok);
        }

        // The board's scores, best first, ranked from 1.
        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            Score[] scores = localUser.authenticated
                ? SocialStandIn.Board(leaderboardID).OrderByDescending(s => s.value).ToArray()
                : new Score[0];
            for (int i = 0; i < scores.Length; i++) scores[i].rank = i + 1;
            if (callback != null) callback(scores);
        }

        public void ShowAchievementsUI()
        {
            SocialStandIn.AchievementsUIShown++;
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
