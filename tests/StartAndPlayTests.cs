// The start and the play: the menu, a run, the first run's guide, jumping, landing and scoring, the
// level generating ahead, and gold.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the scene afresh with Play.Start, brings a run in with StartRun or
/// StartGuidedRun, and makes jumps with TapAtAngle given a window of angles. It then checks where
/// the player ended through Landed and the Box index of that floater, along with the score, the
/// gold and which UI objects are active. The platform's createdFloaters list is read directly to
/// follow how the level generates ahead, and a seed fixes the level's layout where gap widths
/// matter.
/// </summary>
public class StartAndPlayTests
{
	[Fact]
	public void TheSceneStartsOnTheMainMenuWithTheLevelLaidOut()
	{
		Play.Start();
		Assert.True(Play.Active("MainUI"));
		Assert.False(Play.Active("InGameUI"));
		Assert.Equal("0", GameObject.Find("TextGold").GetComponent<Text>().text);
		Platform platform = GameController.Instance.platform;
		// The level is already generated at the menu: at least nine floaters exist, though the
		// player stands on none.
		Assert.True(platform.createdFloaters.Count >= 9);
		Assert.False(platform.inPlatform);
		Assert.Null(Play.Player.Floater);
		Assert.Equal(0, platform.dieTipManager.transform.childCount);
	}

	[Fact]
	public void StartGameRunsTheMenuAnimationThenLandsThePlayerOnTheFirstFloater()
	{
		Play.Start();
		// A second after the click the in-game UI is still hidden, so the menu animation has not
		// yet handed over to the run.
		Play.Do("click BtnStartGame", "wait 1");
		Assert.False(Play.Active("InGameUI"));
		Play.StartRun();
		Assert.True(Play.Active("InGameUI"));
		Assert.False(Play.Active("MainUI"));
		// Floaters count from 1, so a run begins on index 1.
		Assert.Equal(1, Play.Player.Floater.GetComponent<Box>().index);
		Assert.True(GameController.Instance.platform.inPlatform);
		Assert.Equal(0f, Play.Score);
	}

	[Fact]
	public void TheFirstRunsGuideStopsThePlayerAndATapMakesTheGuidedJump()
	{
		Play.Start();
		Play.StartRun();
		// On a first run the guide pauses the engine, and RunUntil gives false if that does not
		// happen within five seconds.
		Assert.True(Play.RunUntil(() => GameEngine.instance.pause, 5f));
		Assert.True(Play.Active("GuideTips"));
		// The angle is compared across a second to show that the pause also freezes the player's
		// swinging.
		float angle = Play.PlayerObject.transform.eulerAngles.z;
		Play.Do("wait 1");
		Assert.Equal(angle, Play.PlayerObject.transform.eulerAngles.z);

		// One tap during the guide makes the jump to floater 2 and records the guide as seen,
		// which StartGuidedRun relies on to skip it.
		Play.Do("tap");
		GameObject floater = Play.Landed();
		Assert.Equal(2, floater.GetComponent<Box>().index);
		Assert.True(Play.Score >= 1);
		Assert.False(Play.Active("GuideTips"));
		Assert.True(GameDataManager.Instance.guided);
	}

	[Fact]
	public void JumpsAtTheRightAngleLandScoreAndKeepTheLevelGenerating()
	{
		// A seed whose first eight gaps are all one floater wide.
		Play.Start(seed: 7);
		Play.StartGuidedRun();
		Platform platform = GameController.Instance.platform;
		// The last floater's index is kept so the end of the test can show more floaters were
		// generated past it.
		int lastIndex = ((GameObject)platform.createdFloaters[platform.createdFloaters.Count - 1]).GetComponent<Box>().index;
		for (int i = 1; i <= 8; i++) {
			// With this seed the 328–334 window lands exactly one floater ahead, so jump i ends on
			// index i+1.
			Play.TapAtAngle(328f, 334f);
			Assert.Equal(i + 1, Play.Landed().GetComponent<Box>().index);
			// The floater stood on stays at the front of createdFloaters, so passed floaters leave
			// the list.
			Assert.Same(Play.Player.Floater, platform.createdFloaters[0]);
		}
		// Each one-floater jump scores 1 for a part landing or 2 for a full one, so eight jumps
		// give 8 to 16.
		Assert.InRange(Play.Score, 8f, 16f);
		// The camera follows, staying up to two units ahead of the player.
		Assert.InRange(Camera.main.transform.position.x - Play.PlayerObject.transform.position.x, 0f, 2f);
		Assert.True(((GameObject)platform.createdFloaters[platform.createdFloaters.Count - 1]).GetComponent<Box>().index > lastIndex);
		Assert.Equal("" + Play.Score, GameObject.Find("TextScore").GetComponent<Text>().text);
	}

	[Fact]
	public void AJumpOverAFloaterScoresTwoToThePowerOfTheDistance()
	{
		Play.Start();
		Play.StartGuidedRun();
		// The stronger jump clears floater 2; a two-floater distance scores 4, and the range
		// leaves room for a full landing's extra point.
		Play.Player.jumpForce = 8.5f;
		Play.TapAtAngle(331.5f, 333.5f);
		Assert.Equal(3, Play.Landed().GetComponent<Box>().index);
		Assert.InRange(Play.Score, 4f, 5f);
	}

	[Fact]
	public void GoldOnTheJumpsPathIsPickedUpAndShownInTheGoldCount()
	{
		Play.Start();
		Play.StartGuidedRun();
		Vector3 from = Play.PlayerObject.transform.position;
		// The gold is put on the arc the 329.5–330.5 jump takes from the player's spot.
		Object.FindObjectOfType<RewardManager>().AddReward(new Vector2(from.x + 1.59f, from.y + 1.38f));
		Play.TapAtAngle(329.5f, 330.5f);
		Play.Landed();
		Assert.Equal(1f, Play.Gold);
		Play.Do("wait 0.1");
		// The gold text lags the stored count, hence the short wait.
		Assert.Equal("1", GameObject.Find("GoldText").GetComponent<Text>().text);
	}

	[Fact]
	public void LandingAgainOnTheSameFloaterGivesOneBonusGoldARun()
	{
		Play.Start();
		Play.StartGuidedRun();
		GameObject floater = Play.Player.Floater;
		// Near 360 degrees the jump goes almost straight up and comes back down on the same
		// floater.
		Play.TapAtAngle(358f, 360f);
		Assert.Same(floater, Play.Landed());
		Assert.Equal(1f, Play.Gold);
		Assert.True(Play.Active("ExtGoldTip"));
		// Landing back on the same floater scores nothing.
		Assert.Equal(0f, Play.Score);
		Play.TapAtAngle(358f, 360f);
		Assert.Same(floater, Play.Landed());
		// The second return gives no more gold: the bonus is once a run.
		Assert.Equal(1f, Play.Gold);
	}

	// From the first floater of the same level, by the angle of the jump: a landing with the whole
	// player on the next floater (full) scores one more than one that overhangs its far edge (part);
	// one with the foot past that edge (border) slides off into the water.
	[Fact]
	public void AFullLandingScoresOneMoreThanAPartOne_AndABorderLandingSlidesOff()
	{
		Play.Start();
		Play.StartGuidedRun();
		Play.TapAtAngle(331f, 336f);
		Play.Landed();
		Assert.Equal(2f, Play.Score);

		// Play.Start resets the scene, so each case jumps from the same first floater.
		Play.Start();
		Play.StartGuidedRun();
		Play.TapAtAngle(326f, 329f);
		Play.Landed();
		Assert.Equal(1f, Play.Score);

		Play.Start();
		Play.StartGuidedRun();
		GameObject next = (GameObject)GameController.Instance.platform.createdFloaters[1];
		Play.TapAtAngle(321.5f, 324.5f);
		// The Adsorb target being parented to the next floater shows the player touched it before
		// sliding off.
		Assert.True(Play.RunUntil(() => Play.PlayerObject.GetComponent<Adsorb>().targetTransform.parent == next.transform, 3f));
		Assert.True(Play.RunUntil(() => Play.Active("ReviveUI"), 3f));
		Assert.NotSame(next, Play.Player.Floater);
		Assert.Equal(0f, Play.Score);
	}
}
