// Saved progress, the game kit, platform calls, the debug panel, the older screens and the scenes,
// as a player (or a developer) meets them.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Most tests begin with Play.Start, and a second Play.Start with keepData reopens the same save
/// folder as a restarted program.
/// </summary>
public class ProgressAndKitTests
{
	// From a run into the water, declining the revive, to the game-over screens.
	private static void GameOver(int score)
	{
		// Unlike the helper in DeathTests, this one does not start a run; the caller must have
		// started one.
		Play.DeclineRevive(score);
		Play.Do("wait 1.2");
	}

	[Fact]
	public void AFirstStartWritesTheDefaultsAndProgressIsThereAfterARestart()
	{
		Play.Start();
		LocalDataManager data = LocalDataManager.Instance;
		// A fresh save has character 0 unlocked and selected, last die position -1 (no death yet)
		// and the guide not done.
		Assert.True(data.IsCharacterUnlock(0));
		Assert.Equal(0, data.GetSelectedCharacterId());
		Assert.Equal(-1, data.GetLastDiePosition());
		Assert.False(data.GetGuided());

		Play.StartGuidedRun();
		GameOver(7);
		Play.Do("click gift", "wait 4");
		GameController.Instance.AddGameGold(40);
		GameController.Instance.ChangeCharacter("CubeCharacter02");
		float gold = Play.Gold;
		// The wait comes before the restart that reads the saved data back.
		Play.Do("wait 1.5");

		// keepData keeps DataPath, so the new program reads the files the first run wrote.
		Play.Start(keepData: true);
		data = LocalDataManager.Instance;
		Assert.Equal(gold, Play.Gold);
		Assert.Equal(7f, data.GetBestScore());
		Assert.True(data.IsCharacterUnlock(2));
		Assert.Equal(2, data.GetSelectedCharacterId());
		Assert.True(data.GetGuided());
		Assert.Equal(1, data.GetPlayTimes());
		Assert.InRange(data.GetFreeGiftTime(), 250, 300);
		// The first entry of the old score list holds the run's score of 7.
		Assert.Equal(7, (int)GameData.GetInstance().scores[0]);
	}

	[Fact]
	public void TheGameKitSignsInLoadsFriendsAndReceivesScoresAndAchievements()
	{
		Play.Start(services: () => {
			SocialStandIn.Friends.Add(new UserProfile("friend", "Friend", new Texture2D(8, 8)));
			SocialStandIn.SetScore("ToTheLandRank", "friend", 10);
		});
		Assert.Equal("Player", HEGameKit.GetLocalUserData().name);
		// The friend's score of 10 is the first entry loaded from the leaderboard.
		Assert.Equal(10L, HEGameKit.GetScoresData()[0].value);
		Assert.Equal("Friend", ((HEUserProfile)HEGameKit.GetFriendsData()["friend"]).name);
		// friendScores is indexed by score, so the friend's entry is at 10.
		Assert.Equal("friend", GameDataManager.Instance.friendScores[10].id);

		Play.StartGuidedRun();
		GameOver(3);
		// the first run: 3 of the 20 points of the first point achievement, 1 of the 50 runs of the first
		Assert.Contains(("<ANDROID_ACHIEVEMENT_ID_01>", 15.0), SocialStandIn.ReportedProgress);
		// Both values are percentages: 3 / 20 × 100 = 15 for the first point achievement, and 1 /
		// 50 × 100 = 2 for the first run count.
		Assert.Contains(("<ANDROID_ACHIEVEMENT_ID_07>", 2.0), SocialStandIn.ReportedProgress);
		TTLAchievement.Instance.InitCharacters(3);
		Assert.Contains(("<ANDROID_ACHIEVEMENT_ID_12>", 100.0), SocialStandIn.ReportedProgress);
		Assert.Contains(("<ANDROID_ACHIEVEMENT_ID_13>", 30.0), SocialStandIn.ReportedProgress);
	}

	private static bool Called(string method, params object[] args)
	{
		// Arguments are compared as one "|"-joined string, so order and each argument's ToString
		// form must match, and a single argument "a|b" would match two arguments a and b.
		return AndroidJava.Calls.Exists(c => c.Method == method && string.Join("|", c.Args) == string.Join("|", args));
	}

	[Fact]
	public void TheMenusAppAndPageButtonsReachTheAndroidSideAndOpenLinks()
	{
		Play.Start();
		Play.Do("click BtnRate", "click BtnShowApp", "click BtnFacebook");
		Assert.True(Called("openAppWithIdentifier", "com.example.totheland"));
		Assert.Contains("https://store.example/apps/developer?id=studio", Application.openedURLs);
		Assert.Contains("https://social.example/studio", Application.openedURLs);
	}

	[Fact]
	public void ResetGuideShowsTheGuideAgain_AndPlayerDebugJumpsByItself()
	{
		Play.Start();
		GameDataManager.Instance.guided = true;
		// guided was set just before, so the reset is what brings back GuideTips in the next run.
		Play.Do("click BtnResetGuide");
		Play.StartRun();
		Assert.True(Play.RunUntil(() => Play.Active("GuideTips"), 5f));

		// In the Debug scene the player jumps by itself: it pauses at 326 to 334 degrees, waits
		// for a tap, then goes on to floater 2.
		Play.Start("Debug");
		Play.StartGuidedRun();
		Assert.True(Play.RunUntil(() => GameEngine.instance.pause, 5f));
		float angle = Play.PlayerObject.GetComponentInChildren<Animator>().transform.eulerAngles.z;
		Assert.InRange(angle, 326f, 334f);
		// it waits for a tap to go on
		Play.Do("wait 1");
		Assert.True(GameEngine.instance.pause);
		Play.Do("tap");
		Assert.False(GameEngine.instance.pause);
		Assert.True(Play.RunUntil(() => Play.Player.Floater.GetComponent<Box>().index == 2, 3f));
	}

	[Fact]
	public void TheOlderScreensShowWithTheirKindAndSwitchThroughUIDirector()
	{
		Play.Start();
		Play.StartGuidedRun();
		// The old screen's name is spelled MainlUI in the scene and is used as it stands.
		Assert.True(Play.Active("MainlUI"));
		GameController.Instance.AddGameGold(5);
		Play.Do("wait 0.1");
		Assert.Equal("5", Play.TextOf("GoldPanel", "GoldText"));
		Play.Do("click pauseBtn", "wait 1");
		Assert.True(Play.Active("PausePanel"));
		Assert.Equal(0f, Time.timeScale);
		Play.Do("click startBtn");
		Assert.False(Play.Active("PausePanel"));
		Assert.False(GameEngine.instance.pause);

		GameOver(4);
		Assert.Equal("4", Play.TextOf("GameOverUIController", "Score"));
		Assert.Equal("4", Play.TextOf("GameOverUIController", "HighestScore"));
		// A time left of 00:00:00 means the gift is ready to take.
		Assert.Equal("00:00:00", Play.TextOf("GameOverUIController", "GiftTimeLeft"));
		Play.Do("click giftBtn");
		Assert.True(Play.Active("GiftPanel"));
		TimeSpan left = TimeSpan.Parse(Play.TextOf("GameOverUIController", "GiftTimeLeft"));
		Play.Do("wait 1.5");
		Assert.True(Play.Gold >= 15);
		Assert.False(Play.Active("GiftPanel"));
		// Over the 1.5-second wait the time left shown drops by exactly one second.
		Assert.Equal(left.TotalSeconds - 1, TimeSpan.Parse(Play.TextOf("GameOverUIController", "GiftTimeLeft")).TotalSeconds);
		float gold = Play.Gold;
		Play.Do("click giftBtn", "wait 1.5");
		Assert.True(Play.Gold >= gold + 10);

		Play.Do("click topBtn", "wait 1");
		Assert.True(Play.Active("ShopUI") && Play.Active("GoldStoreUI"));
		Play.Do("click backBtn", "wait 1");
		// Back from the shop returns to both game-over screens together.
		Assert.True(Play.Active("GameOverUIController") && Play.Active("GameOverUI"));
		Play.Do("click charactorBtn", "wait 1");
		Assert.True(Play.Active("CharactorUI"));
		Play.Do("click backBtn", "wait 1");
		Assert.True(Play.Active("GameOverUIController"));
		Play.Do("click restartBtn");
		Assert.True(Play.RunUntil(() => Play.Active("MainlUI") && Play.Player.Floater != null, 8f));
		// Restart from the older screen starts a new level at floater 1.
		Assert.Equal(1, Play.Player.Floater.GetComponent<Box>().index);
	}

	[Fact]
	public void TheStartSceneMovesOnToMain_AndTheScoreListGoesBack()
	{
		Play.Start("Start");
		Assert.Equal("Start", Application.loadedLevelName);
		// The Start scene moves on to Main by itself within 3 seconds.
		Assert.True(Play.RunUntil(() => Application.loadedLevelName == "Main", 3f));
		for (int i = 1; i <= 12; i++) {
			// Twelve scores go in, but the list shows only ten, with the highest, 12, first.
			GameData.GetInstance().AddScore(i);
		}
		Director.Instance.PushScene("Score", true);
		Play.Do("wait 0.1");
		Transform content = GameObject.Find("ScoreUI").transform.Find("Content");
		Assert.Equal(10, content.childCount);
		Assert.Equal("12", content.GetChild(0).Find("Score").GetComponent<Text>().text);
		Play.Do("click backBtn", "wait 0.1");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.True(Play.Active("MainUI"));
	}
}
