// Runs the example's scene as the player meets it: the host's commands, plus waiting for a moment
// of the game (an angle, a screen) the way a player watches for it.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static string DataPath;

	// A fresh program: new save folder (unless kept), the game's singletons as at a process start.
	public static void Start(string scene = "Main", bool keepData = false, int seed = 1, Action services = null)
	{
		foreach (Type type in typeof(GameController).Assembly.GetTypes()) {
			FieldInfo instance = type.GetField("m_Instance", BindingFlags.Static | BindingFlags.NonPublic);
			if (instance != null && !type.IsGenericTypeDefinition) {
				instance.SetValue(null, null);
			}
		}
		typeof(GameController).Assembly.GetType("HEGameKitManager").GetField("m_InitCalled", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		GameEngine.instance.pause = false;
		SocialStandIn.Reset();
		AdStandIn.Reset();
		AndroidJava.Calls.Clear();
		if (services != null) {
			services();
		}
		Engine.Reset(seed);
		if (!keepData) {
			DataPath = Path.Combine(Path.GetTempPath(), "tothe-land-tests", Guid.NewGuid().ToString("N"));
		}
		Engine.DataPath = DataPath;
		Scenes.Register();
		Engine.LoadScene(scene);
		Engine.Run(0.1f);
	}

	// Runs the host's commands; a click that finds no active button fails the test.
	public static string Do(params string[] commands)
	{
		string output = null;
		foreach (string command in commands) {
			output = Program.Command(command);
			Assert.False(output != null && output.StartsWith("no active button"), output);
		}
		return output;
	}

	public static GameObject PlayerObject {
		get { return GameObject.FindGameObjectWithTag("Player"); }
	}

	public static Player Player {
		get { return PlayerObject.GetComponent<Player>(); }
	}

	public static float Score {
		get { return GameDataManager.Instance.Score; }
	}

	public static float Gold {
		get { return LocalDataManager.Instance.GetGoldCount(); }
	}

	public static bool Active(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null && go.activeInHierarchy;
	}

	public static bool RunUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds; t += Engine.FrameTime) {
			if (condition()) {
				return true;
			}
			Engine.Frame();
		}
		return condition();
	}

	// From the main menu through the start animation and the jump from the boat onto the first
	// floater; on a first run the guide then stops the player.
	public static void StartRun()
	{
		Do("click BtnStartGame");
		Assert.True(RunUntil(() => Player.Floater != null, 8f));
	}

	// A run of a player who has done the guide already.
	public static void StartGuidedRun()
	{
		GameDataManager.Instance.guided = true;
		StartRun();
	}

	// Jumps backwards into the water from where the player stands, declines the revive and waits for
	// the game-over screen; the run ends with the given score.
	public static void DeclineRevive(int score)
	{
		GameDataManager.Instance.Score = score;
		TapAtAngle(20f, 40f);
		Assert.True(RunUntil(() => Active("ReviveUI"), 3f));
		Do("click BtnCancel");
		Assert.True(RunUntil(() => Active("GameOverUI"), 4f));
	}

	public static string TextOf(string screen, string name)
	{
		return GameObject.Find(screen).transform.Find(name).GetComponent<Text>().text;
	}

	// Waits until the player stands at an angle within [min, max] and can jump, then taps.
	public static void TapAtAngle(float min, float max)
	{
		Assert.True(RunUntil(() => Player.CanJump() && Player.Floater != null && InRange(PlayerObject.transform.eulerAngles.z, min, max), 10f));
		Engine.Tap();
	}

	// Lands: waits until the player stands on a floater again after a jump.
	public static GameObject Landed()
	{
		Assert.True(RunUntil(() => !Player.CanJump(), 1f));
		Assert.True(RunUntil(() => Player.CanJump() || !Player.jumpAble, 4f));
		return Player.Floater;
	}

	private static bool InRange(float angle, float min, float max)
	{
		return angle >= min && angle <= max;
	}
}
