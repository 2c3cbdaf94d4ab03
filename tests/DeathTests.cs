// Dying, reviving, the game-over screen and pausing, as a player meets them.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class DeathTests
{
	/// <summary>
	/// Setting guided first keeps the guide from stopping the player on the first floater, so each
	/// test can jump straight away.
	/// </summary>
	private static void StartGuidedRun()
	{
		Play.Start();
		Play.StartGuidedRun();
	}

	[Fact]
	public void FallingIntoTheWaterEndsTheRunWithTheDieTipAndTheGameOverScreen()
	{
		StartGuidedRun();
		// With no video ready the run ends without the revive offer, so this test reaches
		// GameOverUI without clicking BtnCancel.
		AdStandIn.VideoReady = false;
		// A tap at 328 to 334 degrees is the forward jump onto the next floater; the tap at 20 to
		// 40 degrees after landing is the backwards jump into the water.
		Play.TapAtAngle(328f, 334f);
		Play.Landed();
		Play.TapAtAngle(20f, 40f);
		Assert.True(Play.RunUntil(() => Play.Active("DieTip"), 3f));
		Assert.Equal(Singleton<Localizatron>.Instance.Translate("kDieTip0"), Play.TextOf("DieTip", "Text"));
		Assert.True(Play.RunUntil(() => Play.Active("GameOverUI"), 3f));
		Assert.False(Play.Active("InGameUI"));
		// The wait lets the game-over screen's animation finish before its texts are read.
		Play.Do("wait 1.5");
		// The expected 2 is the index of the floater reached by the one forward jump (the first
		// floater has index 1), which the last die position also records; the best score equals it
		// because this is the first run.
		Assert.Equal("2", Play.TextOf("GameOverUI", "TextScore"));
		Assert.Equal("2", Play.TextOf("GameOverUI", "TextBestScore"));
		Assert.True(Play.Active("NewTitle"));
		Assert.Equal(2f, LocalDataManager.Instance.GetBestScore());
		Assert.Equal(1, LocalDataManager.Instance.GetPlayTimes());
		Assert.Equal(2, LocalDataManager.Instance.GetLastDiePosition());
		Assert.Equal((int)DieType.InWater, LocalDataManager.Instance.GetDieType());
		// The score is reported to the leaderboard as a long, hence 2L in the tuple.
		Assert.Contains(("ToTheLandRank", 2L), SocialStandIn.ReportedScores);
	}

	// Misses the next floater by jumping backwards into the water.
	private static void JumpIntoTheWater()
	{
		Play.TapAtAngle(20f, 40f);
	}

	/// <summary>
	/// Clear runs first so the fish, created at the player's x and at height 0, is what the test
	/// sees kill the player.
	/// </summary>
	private static void AFishJumpsUnderThePlayer()
	{
		Object.FindObjectOfType<BlockManager>().Clear();
		Object.FindObjectOfType<BlockManager>().CreateFish(new Vector2(Play.PlayerObject.transform.position.x, 0));
		Assert.True(Play.RunUntil(() => Play.Active("DieTip"), 5f));
	}

	[Fact]
	public void AFishJumpingUnderThePlayerKillsIt()
	{
		StartGuidedRun();
		AdStandIn.VideoReady = false;
		AFishJumpsUnderThePlayer();
		Assert.Equal(Singleton<Localizatron>.Instance.Translate("kDieTip2"), Play.TextOf("DieTip", "Text"));
		Assert.True(Play.RunUntil(() => Play.Active("GameOverUI"), 3f));
		Assert.Equal((int)DieType.HitByFish, LocalDataManager.Instance.GetDieType());

		// the same player dies to a fish in the next run: no die handler is left over from the first
		Play.Do("wait 1", "click restart");
		// A new run is ready only when the player stands on a floater and can jump; the 8 seconds
		// cover the start of the run.
		Assert.True(Play.RunUntil(() => Play.Player.Floater != null && Play.Player.CanJump(), 8f));
		AFishJumpsUnderThePlayer();
		Assert.True(Play.RunUntil(() => Play.Active("GameOverUI"), 3f));
		// Any AnimationEventSystem still on the animator after the second death would be a handler
		// carried over from the first run.
		Assert.Empty(Play.Player.playerAnimator.GetComponents<AnimationEventSystem>());
	}

	[Fact]
	public void AWhalesWaterPillarKillsThePlayerAsAFishDoes()
	{
		StartGuidedRun();
		AdStandIn.VideoReady = false;
		Object.FindObjectOfType<BlockManager>().Clear();
		// The whale is placed 1.5 units ahead of the player; its water pillar must appear within 5
		// seconds and the death follow within 2 more.
		Object.FindObjectOfType<BlockManager>().CreateWhale(new Vector2(Play.PlayerObject.transform.position.x + 1.5f, 0));
		Assert.True(Play.RunUntil(() => GameObject.Find("Waterpillar(Clone)") != null, 5f));
		Assert.True(Play.RunUntil(() => Play.Active("DieTip"), 2f));
		Assert.Equal(Singleton<Localizatron>.Instance.Translate("kDieTip2"), Play.TextOf("DieTip", "Text"));
	}

	[Fact]
	public void ABirdHitsThePlayerOffTheFloater()
	{
		StartGuidedRun();
		AdStandIn.VideoReady = false;
		// The bird is created at the player's height so it meets the player on the floater.
		Object.FindObjectOfType<BlockManager>().CreateBird(Play.PlayerObject.transform.position.y);
		Assert.True(Play.RunUntil(() => Play.Active("DieTip"), 6f));
		Assert.Equal(Singleton<Localizatron>.Instance.Translate("kDieTip3"), Play.TextOf("DieTip", "Text"));
		Assert.True(Play.RunUntil(() => Play.Active("GameOverUI"), 3f));
		// The test expects the player object's x scale to be left at exactly 0 after the bird's
		// hit.
		Assert.Equal(0f, Play.PlayerObject.transform.localScale.x);
	}

	[Fact]
	public void AWatchedVideoRevivesThePlayerOnItsFloaterOnceARun()
	{
		StartGuidedRun();
		Play.TapAtAngle(328f, 334f);
		GameObject floater = Play.Landed();
		JumpIntoTheWater();
		Assert.True(Play.RunUntil(() => Play.Active("ReviveUI"), 3f));
		// The game stays paused while the revive offer is up.
		Assert.True(GameEngine.instance.pause);
		Play.Do("wait 2.6");
		// After 2.6 seconds the countdown still reads 3; the cancel test below shows the offer
		// gone after 5.5 seconds.
		Assert.Equal("3", Play.TextOf("ReviveUI", "TextCountdown"));
		Play.Do("click BtnPlay", "wait 0.1");
		Assert.Equal(1, AdStandIn.VideosShown);
		Assert.False(Play.Active("ReviveUI"));
		// A revive puts the player back on the very floater it jumped from, not on a new one.
		Assert.Same(floater, Play.Landed());
		Assert.True(Play.Player.CanJump());
		Assert.True(Play.Active("InGameUI"));
		Play.TapAtAngle(328f, 334f);
		// From floater 2, where the player was revived, one forward jump reaches index 3.
		Assert.Equal(3, Play.Landed().GetComponent<Box>().index);

		// the next death goes straight to the game-over screen
		JumpIntoTheWater();
		bool offered = false;
		// offered is sticky through |=, so a revive screen that shows for even one frame before
		// GameOverUI fails the test.
		Assert.True(Play.RunUntil(() => (offered |= Play.Active("ReviveUI")) || Play.Active("GameOverUI"), 6f));
		Assert.False(offered);
	}

	[Fact]
	public void ASkippedOrFailedVideoEndsTheRunInsteadOfReviving()
	{
		// Each pass starts a new program, so VideosShown counts only that pass's video and the
		// expected count stays 1.
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			StartGuidedRun();
			// Result is set after StartGuidedRun because Play.Start calls AdStandIn.Reset before
			// the run.
			AdStandIn.Result = result;
			JumpIntoTheWater();
			Assert.True(Play.RunUntil(() => Play.Active("ReviveUI"), 3f));
			Play.Do("click BtnPlay");
			Assert.True(Play.RunUntil(() => Play.Active("GameOverUI"), 3f));
			Assert.Equal(1, AdStandIn.VideosShown);
			// No floater under the player after the video means no revive took place.
			Assert.Null(Play.Player.Floater);
		}
	}

	[Fact]
	public void CancelOrTheCountdownEndsTheRunInsteadOfReviving()
	{
		StartGuidedRun();
		JumpIntoTheWater();
		Assert.True(Play.RunUntil(() => Play.Active("ReviveUI"), 3f));
		Play.Do("click BtnCancel");
		Assert.True(Play.RunUntil(() => Play.Active("GameOverUI"), 3f));

		// The 1-second wait matters: the restart test shows a click made while the game-over
		// screen is still animating is ignored.
		Play.Do("wait 1", "click restart");
		Assert.True(Play.RunUntil(() => Play.Player.Floater != null && Play.Player.CanJump(), 8f));
		JumpIntoTheWater();
		Assert.True(Play.RunUntil(() => Play.Active("ReviveUI"), 3f));
		// 5.5 seconds lets the countdown run out with no click at all.
		Play.Do("wait 5.5");
		Assert.False(Play.Active("ReviveUI"));
		Assert.True(Play.RunUntil(() => Play.Active("GameOverUI"), 3f));
		// Neither cancelling nor letting the countdown run out shows a video.
		Assert.Equal(0, AdStandIn.VideosShown);
	}

	// Ends a run by declining the revive, then waits for the game-over screen's animation.
	private static void GameOver(int score, float wait = 1.2f)
	{
		// The score is set by DeclineRevive just before the backwards jump, so the run ends with
		// exactly that score.
		StartGuidedRun();
		Play.DeclineRevive(score);
		Play.Do("wait " + wait);
	}

	[Fact]
	public void TheGameOverScreensButtonsRestartGoHomeAndReachTheirServices()
	{
		GameOver(3);
		// Each service button is clicked once: the leaderboard, the WeChat share, and the share
		// whose second argument is a file path ending in .png.
		Play.Do("click b_ranking list", "click wechat", "click b_share");
		Assert.Equal(1, SocialStandIn.LeaderboardUIShown);
		Assert.Contains(AndroidJava.Calls, c => c.Method == "wxShareAppContent");
		Assert.Contains(AndroidJava.Calls, c => c.Method == "share" && ((string)c.Args[1]).EndsWith(".png"));
		AdStandIn.Result = ShowResult.Skipped;
		Play.Do("click video", "wait 0.1");
		// A skipped video adds no gold; only a finished one pays AppConfig.WatchADGold.
		Assert.Equal(0f, Play.Gold);
		AdStandIn.Result = ShowResult.Finished;
		Play.Do("click video", "wait 0.1");
		Assert.Equal(AppConfig.WatchADGold, Play.Gold);
		// Gold started at 0, so the bar reading "20" expects WatchADGold to be 20.
		Assert.Equal("20", GameObject.Find("GameOverUI").GetComponentInChildren<GoldBar>().textGold.text);

		Play.Do("click b_home", "wait 0.5");
		Assert.True(Play.Active("MainUI"));
		Assert.False(Play.Active("GameOverUI"));
		Assert.Equal(0f, Play.Score);
		// fadeAlpha holds the last CrossFadeAlpha target in the UI stub, and stays 1 if that
		// method was never called.
		Assert.Equal(1f, GameObject.Find("Logo").GetComponent<Image>().fadeAlpha);
		Assert.Equal(1f, GameObject.Find("StartTips").GetComponent<Image>().fadeAlpha);
		Play.StartRun();
		// A run started from the home screen begins on floater 1 again.
		Assert.Equal(1, Play.Player.Floater.GetComponent<Box>().index);
	}

	[Fact]
	public void RestartStartsANewRunFromTheStartOfTheLevel_AndAClickDuringTheAnimationIsIgnored()
	{
		// A wait of 0 leaves the screen's animation running, so the first restart click falls
		// inside it and must be ignored.
		GameOver(3, 0);
		Play.Do("click restart", "wait 0.1");
		Assert.True(Play.Active("GameOverUI"));
		Play.Do("wait 1", "click restart");
		Assert.True(Play.RunUntil(() => Play.Active("InGameUI"), 3f));
		Assert.True(Play.RunUntil(() => Play.Player.Floater != null, 3f));
		Assert.Equal(1, Play.Player.Floater.GetComponent<Box>().index);
		Assert.Equal(0f, Play.Score);
	}

	[Fact]
	public void TheInterstitialFollowsTheScoreAndIsNeverShownToABuyer()
	{
		GameOver(30);
		// A score of 30 brings one interstitial at game over.
		Assert.Equal(1, AdStandIn.InterstitialsShown);
		// The counters are cleared so the buyer's run counts from zero.
		AdStandIn.Reset();
		LocalDataManager.Instance.IsPurchased = true;
		Play.Do("click restart");
		Assert.True(Play.RunUntil(() => Play.Player.Floater != null && Play.Player.CanJump(), 8f));
		// The same score of 30 is used, so only the purchase can explain no interstitial.
		Play.DeclineRevive(30);
		Play.Do("wait 0.1");
		Assert.Equal(0, AdStandIn.InterstitialsShown);
	}

	[Fact]
	public void PauseStopsTheGameAndResumeGoesOnWhereItStopped()
	{
		StartGuidedRun();
		// The button's name is spelled BtnPuase in the scene and is used as it stands.
		Play.Do("click BtnPuase", "wait 0.1");
		Assert.True(Play.Active("PauseGameUI"));
		Assert.Equal(0f, Time.timeScale);
		float angle = Play.PlayerObject.transform.eulerAngles.z;
		Play.Do("click BtnResume", "wait 1");
		// A first BtnResume click a second into the pause leaves the pause screen up and the
		// player's angle unchanged; only the second click resumes.
		Assert.True(Play.Active("PauseGameUI"));
		Assert.Equal(angle, Play.PlayerObject.transform.eulerAngles.z);
		Play.Do("click BtnResume", "wait 1");
		Assert.False(Play.Active("PauseGameUI"));
		Assert.True(Play.Active("InGameUI"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameEngine.instance.pause);
		Play.TapAtAngle(328f, 334f);
		// The resumed run goes on from floater 1 to floater 2, not from a new level.
		Assert.Equal(2, Play.Landed().GetComponent<Box>().index);
	}

	[Fact]
	public void TheNextLevelMarksWhereThePlayerLastDiedAndWhereFriendsDid()
	{
		// Play.Start runs this after resetting SocialStandIn and before loading the scene, so the
		// friends and scores exist when the game loads them.
		Play.Start(services: () => {
			// The 110 by 55 texture is checked below as the width of the friend tip's head sprite.
			UserProfile friend = new UserProfile("friend", "Friend", new Texture2D(110, 55));
			SocialStandIn.Friends.Add(friend);
			SocialStandIn.SetScore("ToTheLandRank", "friend", 10);
			foreach (int score in new[] { 21, 30, 40, 50 }) {
				SocialStandIn.Friends.Add(new UserProfile("friend" + score, "Friend", new Texture2D(8, 8)));
				SocialStandIn.SetScore("ToTheLandRank", "friend" + score, score);
			}
		});
		// A best score of 12 decides which friends get a tip on the next level.
		LocalDataManager.Instance.SetBestScore(12);
		Play.StartGuidedRun();
		Play.DeclineRevive(0);
		// Dying on the first floater at score 0 records last die position 1, that floater's index.
		Assert.Equal(1, LocalDataManager.Instance.GetLastDiePosition());
		Play.Do("wait 1.2", "click restart", "wait 0.1");

		Transform tips = Object.FindObjectOfType<DieTipManager>().transform;
		GameObject[] floaters = GameController.Instance.platform.createdFloaters.ToArray().Cast<GameObject>().ToArray();
		Transform own = tips.Find("DieTip(Clone)");
		// The player's own tip lies between the first and second created floaters.
		Assert.InRange(own.position.x, floaters[0].transform.position.x, floaters[1].transform.position.x);
		Transform friendTip = tips.Find("FriendDieTip(Clone)");
		// A friend's tip lies between the seventh and eighth floaters.
		Assert.InRange(friendTip.position.x, floaters[6].transform.position.x, floaters[7].transform.position.x);
		Assert.Equal(110, friendTip.GetComponent<FriendDieTip>().head.sprite.texture.width);
		Assert.Equal(0.5f, friendTip.GetComponent<FriendDieTip>().head.transform.localScale.x);

		// the friend nearest to the best score (10), and two of the four above it
		DieTipManager tipManager = tips.GetComponent<DieTipManager>();
		Assert.True(tipManager.HaveFriendDie(tipManager.ScoreToStep(10)));
		// Of the scores 10, 21, 30, 40 and 50, exactly three map to a step with a friend's tip: 10
		// and two of the four higher ones.
		Assert.Equal(3, new[] { 10, 21, 30, 40, 50 }.Count(s => tipManager.HaveFriendDie(tipManager.ScoreToStep(s))));
	}
}
