// The scenes the code loads by name, registered with the engine stand-in as Unity's build settings
// would list them: "Main" (the game), "Start" (an opening screen that StartUIFinish leaves for
// "Main"), "Score" (ScoreUIController's list of past scores) and "Debug" (Main with PlayerDebug).
using UnityEngine;
using static SceneKit;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Main", MainScene.Build);
		Engine.RegisterScene("Start", BuildStart);
		Engine.RegisterScene("Score", BuildScore);
		// "Main" with PlayerDebug added to the player, as a developer would add it in the editor.
		Engine.RegisterScene("Debug", () => {
			MainScene.Build();
			GameObject.FindGameObjectWithTag("Player").AddComponent<PlayerDebug>();
		});
	}

	private static void BuildStart()
	{
		Transform canvas = MakeUI("Canvas", null).transform;
		GameObject start = MakeUI("StartUI", canvas);
		Label(start.transform, "Title", "To the land");
		Animated(start, "intro", new State("intro", 1.5f) { next = "finish" }, new State("finish", 1f) { loop = true, behaviours = { new StartUIFinish() } });
	}

	private static void BuildScore()
	{
		Transform canvas = MakeUI("Canvas", null).transform;
		GameObject screen = MakeUI("ScoreUI", canvas);
		GameObject content = MakeUI("Content", screen.transform);
		GameObject item = MakeUI("ScoreItem", screen.transform, false);
		((RectTransform)item.transform).sizeDelta = new Vector2(400, 95);
		Add<ScoreListItem>(item, "m_Index", Label(item.transform, "Index", ""), "m_NameLabel", Label(item.transform, "Name", ""), "m_Score", Label(item.transform, "Score", ""));
		Btn(screen.transform, "backBtn");
		Add<ScoreUIController>(screen, "m_ScoreListContent", content, "m_ScoreListItem", item);
	}
}
