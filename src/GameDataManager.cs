/*
 * The current run's data (score, new record, friends' scores) and the settings the screens read.
 * Best score and guide flag are LocalDataManager's; only the music switch is kept here (PlayerPrefs).
 */
using System.Collections.Generic;
using UnityEngine;

public class GameDataManager
{
	private const string MusicEnableKey = "MusicEnable";

	private static GameDataManager m_Instance;

	public static GameDataManager Instance {
		get {
			if (m_Instance == null) {
				m_Instance = new GameDataManager ();
			}
			return m_Instance;
		}
	}

	public float Score { get; set; }

	public bool IsNewRecord { get; set; }

	// score -> friend, filled from the game kit
	public Dictionary<int, HEUserProfile> friendScores { get; set; }

	public float BestScore {
		get { return LocalDataManager.Instance.BestScore; }
		set { LocalDataManager.Instance.SetBestScore (value); }
	}

	public bool MusicEnable {
		get { return PlayerPrefs.GetInt (MusicEnableKey, 1) == 1; }
		set {
			PlayerPrefs.SetInt (MusicEnableKey, value ? 1 : 0);
			PlayerPrefs.Save ();
		}
	}

	public bool guided {
		get { return LocalDataManager.Instance.GetGuided (); }
		set { LocalDataManager.Instance.SetGuided (value); }
	}
}
