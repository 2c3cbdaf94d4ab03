/*
 * Data front for the older screens. Gold, score, best and the gift timer come from LocalDataManager
 * and GameDataManager; the past runs' scores (best first) live here and in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;

public class GameData
{
	private const string ScoresKey = "Scores";

	private static GameData m_Instance;

	private ArrayList m_Scores;

	public static GameData GetInstance ()
	{
		if (m_Instance == null) {
			m_Instance = new GameData ();
		}
		return m_Instance;
	}

	private GameData ()
	{
		m_Scores = new ArrayList ();
		string saved = PlayerPrefs.GetString (ScoresKey, "");
		if (saved.Length > 0) {
			foreach (string s in saved.Split (',')) {
				m_Scores.Add (int.Parse (s));
			}
		}
	}

	public int gold {
		get { return (int)LocalDataManager.Instance.GetGoldCount (); }
		// adds the difference, so "gold += n" adds n to the saved gold
		set { LocalDataManager.Instance.AddGoldCount (value - gold); }
	}

	public int currentScore {
		get { return (int)GameDataManager.Instance.Score; }
	}

	public ArrayList scores {
		get { return m_Scores; }
	}

	public int getHigestScore ()
	{
		return (int)GameDataManager.Instance.BestScore;
	}

	public bool isNewHighest ()
	{
		return GameDataManager.Instance.IsNewRecord;
	}

	// Keeps the list sorted best first and saves it.
	public void AddScore (int score)
	{
		int i = 0;
		while (i < m_Scores.Count && (int)m_Scores [i] >= score) {
			i++;
		}
		m_Scores.Insert (i, score);
		string[] parts = new string[m_Scores.Count];
		for (int j = 0; j < parts.Length; j++) {
			parts [j] = m_Scores [j].ToString ();
		}
		PlayerPrefs.SetString (ScoresKey, string.Join (",", parts));
		PlayerPrefs.Save ();
	}

	// Takes the free gift: counts it and sets the time of the next one.
	public void OpenGift ()
	{
		LocalDataManager.Instance.IncGetFreeGiftCount ();
		LocalDataManager.Instance.SetFreeGiftForNewTime ();
		LocalDataManager.Instance.SetLastGetFreeGiftTime (DateTimeUtils.GetTimeStamp (true));
	}

	public int GetOpenGiftLeftTime ()
	{
		return (int)LocalDataManager.Instance.GetFreeGiftTime ();
	}
}
