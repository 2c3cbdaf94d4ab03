/*
 * Keeps the player's saved progress in obscured prefs and caches frequently read values in
 * obscured fields. Awake sets the static instance, then either wipes and seeds every value on
 * first run under the current data version or loads the cached values. Each setter writes its pref
 * at once and arms a one-second timer. Update counts the timer down and saves the prefs when it
 * expires, so a burst of writes ends in a single save.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class  LocalDataManager: MonoBehaviour
{
	private ObscuredFloat m_CurGold;
	private ObscuredFloat m_BestScore;
	private ObscuredBool m_Guided;
	private ObscuredBool m_IsPurchased;
	private ObscuredInt m_PlayTimes;
	private ObscuredInt m_LastDiePosition;
	private ObscuredInt m_DieType;

	/// <summary>
	/// Changing this makes Awake treat stored data as stale, because the flag key includes the
	/// version number.
	/// </summary>
	private static int DataVersion = 1;
	private static string DataVersionKey = "oH3av7Ep";

	private static string FreeGiftTimeKey = "WZrm6nWM";
	private static string GoldKey = "XYGh7cAM";
	private static string BestScoreKey = "4WCjwQQ5";
	private static string SelectedCharacterKey = "jYI4xrJD";
	private static string LastGetFreeGiftTimeKey = "gtUW82iO";
	private static string GuidedKey = "uidllslsd";
	private static string PurchasedKey = "9hHqbXrL";
	private static string PlayTimesKey = "uioospejjs";
	private static string LastDiePositionKey = "iyyhhdkjttwh";
	private static string DieTypeKey = "Diedsfdsfjwekrewre";

	public static LocalDataManager Instance;

	/// <summary>
	/// Delay between the last write and the save; -999 in m_saveDataTime marks that no save is
	/// pending.
	/// </summary>
	private static float SaveDataTime = 1f;
	private float m_saveDataTime;

	public ObscuredFloat CurGold{ get { return m_CurGold; } }
	public ObscuredFloat BestScore{ get { return m_BestScore; } }
	public ObscuredBool guided{ get { return m_Guided; } }
    public ObscuredBool IsPurchased
    {
		get { return m_IsPurchased; }
		set {
			// Writes the pref and arms the save only when the value changes.
			if (m_IsPurchased != value) {
				m_IsPurchased = value;
				ObscuredPrefs.SetBool (PurchasedKey, m_IsPurchased);

				m_saveDataTime = SaveDataTime;
			}
		}
    }

    public ObscuredInt lastDiePosition
    {
		get { return m_LastDiePosition; }
		set { m_LastDiePosition = value; }
    }

	void Awake()
	{
		// A second instance logs the error, leaves the first one as Instance and loads nothing.
		if (Instance != null) {
			Debug.LogError ("More than one LocalDataManager found in the scene");
			return;
		}

		Instance = this;

		m_saveDataTime = -999;

		// The flag is missing on first run or after a version change; all prefs are then deleted
		// and seeded with defaults, and the setters also fill the cached fields.
		if (!ObscuredPrefs.GetBool (DataVersionKey + DataVersion, false)) {
			ObscuredPrefs.DeleteAll ();

			// Writes false under the keys "00" to "18".
			for (int i = 0; i < 19; i++) {
				ObscuredPrefs.SetBool (string.Format ("{0:D2}", i), false);
			}

			ObscuredPrefs.SetBool (DataVersionKey + DataVersion, true);

			long time = DateTimeUtils.GetTimeStamp (true);
			SetFreeGiftTime (time);
			SetLastGetFreeGiftTime(time);
			SetGetFreeGiftCount (0);
			SetGoldCount (0);
			SetBestScore (0);
			UnlockCharacter (0);
			SetSelectedCharacterId (0);
			SetPlayTimes (0);
			SetGuided (false);
			SetLastDiePosition (-1);
			SetDieType (0);
		} else {
			m_CurGold = GetGoldCount();
			m_BestScore = GetBestScore ();
			m_Guided = GetGuided ();
			m_IsPurchased = ObscuredPrefs.GetBool (PurchasedKey, false);
			m_PlayTimes = GetPlayTimes ();
			m_LastDiePosition = GetLastDiePosition ();
			m_DieType = GetDieType ();
		}
	}

	void Update()
	{
		// Each setter restarts the countdown, so the save waits until one second passes with no
		// new write.
		if (m_saveDataTime > 0) {
			m_saveDataTime -= Time.deltaTime;
			if (m_saveDataTime <= 0) {
				m_saveDataTime = -999;
				ObscuredPrefs.Save ();
			}
		}
	}

	public long GetFreeGiftTime()
	{
		// Time left until the stored gift time, clamped at 0 once that time has passed.
		long time = ObscuredPrefs.GetLong(FreeGiftTimeKey, 0) - DateTimeUtils.GetTimeStamp(true);
		return time<0 ? 0 : time;
	}

	public void SetFreeGiftTime(long time)
	{
		ObscuredPrefs.SetLong(FreeGiftTimeKey, time);
		m_saveDataTime = SaveDataTime;
	}

	public void SetLastGetFreeGiftTime(long time)
	{
		ObscuredPrefs.SetLong(LastGetFreeGiftTimeKey, time);
		m_saveDataTime = SaveDataTime;
	}

	public void SetGetFreeGiftCount(int getFreeGiftCount)
	{
		ObscuredPrefs.SetInt("kGetFreeGiftCount", getFreeGiftCount);
		m_saveDataTime = SaveDataTime;
	}

	public void IncGetFreeGiftCount()
	{
		int getFreeGiftCount = ObscuredPrefs.GetInt ("kGetFreeGiftCount", 0);
		ObscuredPrefs.SetInt ("kGetFreeGiftCount", getFreeGiftCount + 1);
		m_saveDataTime = SaveDataTime;
	}

	public void SetFreeGiftForNewTime()
	{
		int getFreeGiftCount = ObscuredPrefs.GetInt ("kGetFreeGiftCount", 0);

		// The delay grows with the gift count: 300 after the first gift, 1800 after the second and
		// 21600 after the third. From then on it is 300 if the day-start mark is later than the
		// last gift time and now has reached that mark, and 21600 otherwise.
		long delta = 0;
		if (getFreeGiftCount == 1) {
			delta = 300;
		} else if (getFreeGiftCount == 2) {
			delta = 1800;
		} else if (getFreeGiftCount == 3) {
			delta = 21600;
		} else {
			long lastTimestamp = ObscuredPrefs.GetLong(LastGetFreeGiftTimeKey, 0);
			long now0 = DateTimeUtils.GetTodayZeroTimestamp (4);
			long now = DateTimeUtils.GetTimeStamp(true);
			if (now0 > lastTimestamp && now >= now0) {
				delta = 300;
			} else {
				delta = 21600;
			}
		}
		SetFreeGiftTime (DateTimeUtils.GetTimeStamp (true) + delta);
	}

	public float GetGoldCount()
	{
		return ObscuredPrefs.GetFloat(GoldKey, 0);
	}

	public void AddGoldCount(float addCount)
	{
		SetGoldCount (addCount + GetGoldCount ());
	}

	public void SetGoldCount(float count)
	{
		// Negative totals clamp to 0; for example, AddGoldCount(-50) with 30 gold stores 0.
		count = Math.Max (count, 0);
		m_CurGold = count;
		ObscuredPrefs.SetFloat(GoldKey, count);
		m_saveDataTime = SaveDataTime;
	}

	public float GetBestScore()
	{
		return ObscuredPrefs.GetFloat(BestScoreKey, 0);
	}

	public void SetBestScore(float score)
	{
		ObscuredPrefs.SetFloat (BestScoreKey, score);
		m_BestScore = score;
		m_saveDataTime = SaveDataTime;
	}

	public bool GetGuided()
	{
		return ObscuredPrefs.GetBool (GuidedKey, false);
	}

	public void SetGuided(bool v)
	{
		ObscuredPrefs.SetBool (GuidedKey, v);
		m_Guided = v;
		m_saveDataTime = SaveDataTime;
	}

	public int GetPlayTimes()
	{
		return ObscuredPrefs.GetInt (PlayTimesKey, 0);
	}

	public void SetPlayTimes(int times)
	{
		ObscuredPrefs.SetInt (PlayTimesKey, times);
		m_PlayTimes = times;
		m_saveDataTime = SaveDataTime;
	}

	public void AddPlayTimes()
	{
		SetPlayTimes (m_PlayTimes + 1);
	}

	public bool IsCharacterUnlock(int characterId)
	{
		return ObscuredPrefs.GetBool(string.Format ("{0:D3}", characterId), false);
	}

	public void UnlockCharacter(int characterId)
	{
		ObscuredPrefs.SetBool(string.Format ("{0:D3}", characterId), true);
		m_saveDataTime = SaveDataTime;
	}

	public void SetSelectedCharacterId(int characterId)
	{
		ObscuredPrefs.SetInt(SelectedCharacterKey, characterId);
		m_saveDataTime = SaveDataTime;
	}

	public int GetSelectedCharacterId()
	{
		return ObscuredPrefs.GetInt(SelectedCharacterKey, 1);
	}

	public int GetNewCharacterMinGold()
	{
		int minGold = 0;
		// Finds the lowest price among locked characters 0 to 18, or returns 0 when all of them
		// are unlocked; locked prices 300 and 100 give 100. A zero minimum counts as unset, so a
		// later price replaces it.
		for (int i = 0; i < 19; i++) {
			if (IsCharacterUnlock (i)) {
				continue;
			}

			int gold = AppConfig.CharactorPrice(i);
			if (minGold == 0) {
				minGold = gold;
			} else if (minGold > gold) {
				minGold = gold;
			}
		}
		return minGold;
	}

	public int GetLastDiePosition()
	{
		return ObscuredPrefs.GetInt(LastDiePositionKey, -1);
	}

	public void SetLastDiePosition(int position)
	{
		ObscuredPrefs.SetInt(LastDiePositionKey, position);
		m_LastDiePosition = position;
		m_saveDataTime = SaveDataTime;
	}

	public int GetDieType()
	{
		return ObscuredPrefs.GetInt(DieTypeKey, 0);
	}

	public void SetDieType(int type)
	{
		ObscuredPrefs.SetInt(DieTypeKey, type);
		m_DieType = type;
		Debug.Log ("Save:" + type);
		m_saveDataTime = SaveDataTime;
	}

	public int dieType { get { return m_DieType; } }

}
