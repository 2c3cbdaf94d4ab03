// Stand-in for Unity's Application, PlayerPrefs, Debug and Gizmos (UnityEngine). Scenes are the ones the host
// registered with Engine.RegisterScene; PlayerPrefs persist to <persistentDataPath>/playerprefs.txt on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum SystemLanguage { Chinese, ChineseSimplified, English }

	public static class Application
	{
		internal static string s_LoadedLevelName = "";
		public static readonly List<string> openedURLs = new List<string>();
		/// <summary>
		/// Always English in this stub, and the enum has only three languages; Unity reports the
		/// device's language.
		/// </summary>
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string persistentDataPath => Engine.DataPath;
		public static string loadedLevelName => s_LoadedLevelName;

		public static void OpenURL(string url)
		{
			// Opens nothing in this stub, only logs and records the URL; Unity opens it.
			Debug.Log("OpenURL: " + url);
			openedURLs.Add(url);
		}

		// Takes effect at the end of the current frame.
		public static void LoadLevel(string name) => Engine.s_PendingScene = name;
		public static void LoadLevelAsync(string name) => Engine.s_PendingScene = name;

		// Writes a blank 1x1 PNG under persistentDataPath at the end of the frame.
		public static void CaptureScreenshot(string filename) => Engine.s_Screenshots.Add(Path.Combine(persistentDataPath, filename));
	}

	public static class PlayerPrefs
	{
		internal static bool s_Loaded;
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string FilePath => Path.Combine(Engine.DataPath, "playerprefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Loaded) return s_Values;
				s_Loaded = true;
				s_Values.Clear();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int eq = line.IndexOf('='), colon = line.IndexOf(':', eq + 1);
						string key = line.Substring(0, eq), type = line.Substring(eq + 1, colon - eq - 1), v = line.Substring(colon + 1);
						s_Values[key] = type == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: type == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return s_Values;
			}
		}

		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value;
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void DeleteAll() => Values.Clear();

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Values)
			{
				string v = kv.Value is int i ? "i:" + i.ToString(CultureInfo.InvariantCulture)
					: kv.Value is float f ? "f:" + f.ToString("R", CultureInfo.InvariantCulture) : "s:" + kv.Value;
				sb.Append(kv.Key).Append('=').Append(v).Append('\n');
			}
			Directory.CreateDirectory(Engine.DataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}
	}

	// Every call writes one line to standard error.
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Log("Error: " + message);
		public static void LogException(Exception exception) => Log("Exception: " + exception);
	}

	public static class Gizmos
	{
		/// <summary>
		/// The color is dropped and the draw calls do nothing in this stub; Unity keeps the color
		/// and draws in the scene view.
		/// </summary>
		public static Color color { set { } }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
