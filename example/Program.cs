// The host's part, as a console program: registers the scenes, loads the first one, runs the player
// loop at 60 frames a game second and passes in the commands read from standard input:
//   tap            one touch on the game world
//   click NAME [N] a click on the (N-th) active button or toggle named NAME
//   wait SECONDS   runs the loop for that much game time
//   show           prints the active screens with their texts, the score, the gold, the marks of
//                  earlier deaths in the level and the player
// Options: --data DIR (Application.persistentDataPath), --scene NAME[/NAME...] (the first scene,
// default Main, and those pushed after it), --friend NAME:SCORE (a friend on the leaderboard).
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = Path.Combine(Path.GetTempPath(), "tothe-land-example");
		string scene = "Main";
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--data") {
				data = args[i + 1];
			} else if (args[i] == "--scene") {
				scene = args[i + 1];
			} else if (args[i] == "--friend") {
				// A friend on the leaderboard stand-in, NAME:SCORE, as the sign-in service would return.
				string[] friend = args[i + 1].Split(':');
				SocialStandIn.Friends.Add(new UserProfile(friend[0], friend[0], new Texture2D(55, 55)));
				SocialStandIn.SetScore("ToTheLandRank", friend[0], long.Parse(friend[1]));
			}
		}
		Engine.DataPath = Path.GetFullPath(data);
		// A fixed seed, so that the same input plays the same run.
		UnityEngine.Random.InitState(1);
		Scenes.Register();
		// A path such as Main/Score starts in the first scene and goes on to the others through the
		// Director, as a player who had navigated there.
		string[] path = scene.Split('/');
		Engine.LoadScene(path[0]);
		for (int i = 1; i < path.Length; i++) {
			Director.Instance.PushScene(path[i], true);
			Engine.Frame();
		}
		string line;
		while ((line = Console.ReadLine()) != null) {
			string output = Command(line);
			if (output != null) {
				Console.WriteLine(output);
			}
		}
		PlayerPrefs.Save();
		return 0;
	}

	public static string Command(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return null;
		}
		switch (words[0]) {
		case "tap":
			Engine.Tap();
			return null;
		case "wait":
			Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			return null;
		case "click":
			int nth = 1;
			string name = string.Join(" ", words.Skip(1));
			if (words.Length > 2 && int.TryParse(words[words.Length - 1], out nth)) {
				name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
			} else {
				nth = 1;
			}
			GameObject target = UnityEngine.Object.FindObjectsOfType<Selectable>().Select(s => s.gameObject)
				.Where(g => g.name == name && g.activeInHierarchy).Skip(nth - 1).FirstOrDefault();
			if (target == null) {
				return "no active button " + name;
			}
			Engine.Click(target);
			return null;
		case "show":
			return Show();
		default:
			return "unknown command " + words[0];
		}
	}

	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene " + Application.loadedLevelName);
		GameObject canvas = GameObject.Find("Canvas");
		if (canvas != null) {
			foreach (Transform screen in canvas.transform) {
				if (!screen.gameObject.activeInHierarchy) {
					continue;
				}
				string texts = string.Join(", ", screen.GetComponentsInChildren<Text>()
					.Where(t => !string.IsNullOrEmpty(t.text))
					.Select(t => t.gameObject.name + "=" + t.text.Replace("\n", " ")));
				s.AppendLine("screen " + screen.name + (texts.Length > 0 ? ": " + texts : ""));
			}
		}
		if (LocalDataManager.Instance != null) {
			s.AppendLine("score " + GameDataManager.Instance.Score + "  best " + LocalDataManager.Instance.GetBestScore()
				+ "  gold " + LocalDataManager.Instance.GetGoldCount());
		}
		DieTipManager tips = UnityEngine.Object.FindObjectOfType<DieTipManager>();
		if (tips != null) {
			foreach (Transform tip in tips.transform) {
				s.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "mark {0} x {1:0.00}", tip.name.Replace("(Clone)", ""), tip.position.x));
			}
		}
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null) {
			Vector3 p = player.transform.position;
			s.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "player x {0:0.00} y {1:0.00} angle {2:0.0} look {3}",
				p.x, p.y, player.transform.eulerAngles.z, player.GetComponent<Player>().playerAnimator.GetComponent<SpriteRenderer>().sprite.name));
		}
		return s.ToString().TrimEnd();
	}
}
