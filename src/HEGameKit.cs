/*
 * Gives game code one static entry point for sign-in, leaderboards and achievements. Every method
 * forwards to the HEGameKitManager singleton, which holds all the state. InitGameKitModel must run
 * first, because the getters read data that only fills in after sign-in and the asynchronous loads
 * finish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public static class HEGameKit {
	/// <summary>
	/// Only the first call in the process has any effect. complete is invoked only after sign-in
	/// succeeds with a non-empty rank and both the score and friend loads have returned.
	/// </summary>
	public static void InitGameKitModel(string rank = null,Action<bool> complete = null)
	{
		HEGameKitManager.Instance.InitGameKitModel(rank,complete);
	}
	
	/// <summary>
	/// Gets the local user data.
	/// </summary>
	/// <returns>The local user data.</returns>
	public static HEUserProfile GetLocalUserData() {
		// Null until sign-in succeeds with a non-empty rank.
		return HEGameKitManager.Instance.LocalUserData;
	}
	
	/// <summary>
	/// Gets the friends data.
	/// </summary>
	/// <returns>The friends data.</returns>
	public static Hashtable GetFriendsData() {
		// Returns the manager's live table, keyed by friend id with HEUserProfile values. It stays
		// empty until the friend load returns.
		return HEGameKitManager.Instance.FriendsData;
	}
	
	/// <summary>
	/// Gets the scores data.
	/// </summary>
	/// <returns>The scores data.</returns>
	public static List<HEScore> GetScoresData() {
		// Returns the manager's live list, filled from the leaderboard named by rank.
		return HEGameKitManager.Instance.ScoresData;
	}

	/// <summary>
	/// Gets the high score for leaderboard.
	/// </summary>
	/// <param name="identifier">Identifier.</param>
	public static void GetHighScoreForLeaderboard(string identifier) {
		HEGameKitManager.Instance.GetHighScoreForLeaderboard(identifier);
	}
	
	/// <summary>
	/// Reports the score.
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="identifier">Identifier.</param>
	public static void ReportScore(int score, string identifier) {
		HEGameKitManager.Instance.ReportScore(score, identifier);
	}
	
	/// <summary>
	/// Shows the leaderboard.
	/// </summary>
	public static void ShowLeaderboard() {
		HEGameKitManager.Instance.ShowLeaderboard();
	}
	

	/// <summary>
	/// Reports the achievement progress.
	/// </summary>
	/// <param name="identifier">Identifier.</param>
	/// <param name="percentComplete">Percent complete.</param>
	/// <param name="displayNotification">Display notification.</param>
	public static void ReportAchievement(string identifier, double percentComplete, bool displayNotification) {
		HEGameKitManager.Instance.ReportAchievement(identifier, percentComplete, displayNotification);
	}
	
	/// <summary>
	/// Shows the achievements.
	/// </summary>
	public static void ShowAchievements() {
		HEGameKitManager.Instance.ShowAchievements();
	}
	
	/// <summary>
	/// Resets the achievements.
	/// </summary>
	public static void ResetAchievements() {
		HEGameKitManager.Instance.ResetAchievements();
	}
}
