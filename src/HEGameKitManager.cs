/*
 * Signs the player in through Google Play Games and, once signed in with a leaderboard id, loads
 * that leaderboard's scores and the friend list in parallel. It caches both, plus the local
 * profile. The two load callbacks share m_MoudleSuccessCount, so the completion action runs once,
 * after whichever load finishes last. Score and achievement reports go straight to Social, and
 * their results are ignored.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

class HEGameKitManager : HESingleton<HEGameKitManager>
{
    private string m_DefaultRankId;
	private Hashtable m_FriendsData = new Hashtable();
	private List<HEScore> m_ScoresData = new List<HEScore>();
    private HEUserProfile m_LocalUserData;
	public HEUserProfile LocalUserData {get{return m_LocalUserData;}}
	
	public Hashtable FriendsData { get{return m_FriendsData;}}
	public List<HEScore> ScoresData { get{return m_ScoresData;}}
    /// <summary>
    /// Static, so the guard covers the whole process: a second InitGameKitModel call returns
    /// without storing its rank or complete.
    /// </summary>
    private static bool m_InitCalled = false;
    /// <summary>
    /// Counts finished loads out of two, and is reset to 0 just before both start.
    /// </summary>
    private int m_MoudleSuccessCount;
    private Action<bool> m_MoudleComplete;

    public void InitGameKitModel(string rank = null,Action<bool> complete = null)
    {
        if(m_InitCalled)
        {
            return;
        }
        m_InitCalled = true;
        m_DefaultRankId = rank;
        m_MoudleComplete = complete;
        // Activate makes Social route to Play Games, so it has to come before Authenticate.
        GooglePlayGames.PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            // On a failed sign-in or an empty rank nothing loads, complete is never called and
            // LocalUserData stays null.
            if(success && !string.IsNullOrEmpty(rank))
            {
                this.m_MoudleSuccessCount = 0;
                LoadScoresData();
                LoadFriendsData();
                this.m_LocalUserData = new HEUserProfile(Social.localUser.id, Social.localUser.userName, Social.localUser.image);
            }
        });
    }

    public void GetHighScoreForLeaderboard(string identifier)
    {
    }

    public void ReportScore(int score, string identifier)
    {
        Social.ReportScore(score, identifier, (bool succuss) => 
        {

        });
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ReportAchievement(string identifier, double percentComplete, bool displayNotification)
    {
        Social.ReportProgress(identifier, percentComplete, (bool succuss) => 
        {
            
        });
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void ResetAchievements()
    {

    }

    private void LoadFriendsData()
    {
        Social.localUser.LoadFriends((bool loadSuccess) =>
        {
                
            IUserProfile[] friends = Social.localUser.friends;
            foreach(IUserProfile friend in friends)
            {
                HEUserProfile userData = new HEUserProfile(friend.id, friend.userName, friend.image);
                // Hashtable.Add throws on a key already present, so each friend id must appear
                // only once in the list.
                m_FriendsData.Add(friend.id, userData);
            }
            this.m_MoudleSuccessCount++;
            if(this.m_MoudleSuccessCount >= 2 && m_MoudleComplete != null)
            {
                // If the friend load finishes second, complete receives its success flag. If the
                // score load finishes second, complete receives true.
                m_MoudleComplete(loadSuccess);
            }
        });
    }

    private void LoadScoresData()
    {
        Social.LoadScores(this.m_DefaultRankId, (IScore[] scores) =>
        {
            foreach(IScore score in scores)
            {
                m_ScoresData.Add(new HEScore(score.userID, score.value, score.formattedValue));
            }
            this.m_MoudleSuccessCount++;
            if(this.m_MoudleSuccessCount >= 2 && m_MoudleComplete != null)
            {
                m_MoudleComplete(true);
            }
        });
    }
}
