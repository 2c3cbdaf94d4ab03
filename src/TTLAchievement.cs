/*
 * Reports achievement progress for three kinds of goal: score reached, games played and characters
 * collected. A lazily created instance fills static tables of conditions and ids on first access.
 * Each Set method then walks one table and reports a percentage for each item, or 100 when the
 * item's condition is met. The SetAll methods report every item from a total, while the plain Set
 * methods skip items that are already passed; the Init methods simply call the matching SetAll
 * method.
 */
using UnityEngine;
using UnityEngine.UI;

public class TTLAchievement
{
	private static TTLAchievement m_Instance;

	private static AchievementItem[] m_PointAchievements = null;
	private static AchievementItem[] m_PlayTimesAchievements = null;
	private static AchievementItem[] m_CollectCharacterAchievements = null;

	public struct AchievementItem // 自定义结构体，声明一个AchievementItem结构体类型
	{
		public int condition; //对应条件
		public string id; //成就id (从google后台查询
		public string desc;  //成就描述
	}

	/// <summary>
	/// Creates the instance and fills the tables on first access; the tables are static, so every
	/// instance shares them.
	/// </summary>
	public static TTLAchievement Instance
	{
		get {
			if (m_Instance == null) {
				m_Instance = new TTLAchievement ();
				m_Instance.Init ();
			}
			return m_Instance;
		}
	}

	private void Init()
	{
		// The tables are filled from InitAndroid.
		InitAndroid ();
	}

	private void InitIos ()
	{
		{
			m_PointAchievements = new AchievementItem[6];

			m_PointAchievements [0].id = "tothelandachieve001";
			m_PointAchievements [0].condition = 20;

			m_PointAchievements [1].id = "tothelandachieve002";
			m_PointAchievements [1].condition = 30;

			m_PointAchievements [2].id = "tothelandachieve003";
			m_PointAchievements [2].condition = 50;

			m_PointAchievements [3].id = "tothelandachieve004";
			m_PointAchievements [3].condition = 80;

			m_PointAchievements [4].id = "tothelandachieve005";
			m_PointAchievements [4].condition = 120;

			m_PointAchievements [5].id = "tothelandachieve006";
			m_PointAchievements [5].condition = 200;
		}

		{
			m_PlayTimesAchievements = new AchievementItem[5];

			m_PlayTimesAchievements [0].id = "tothelandachieve007";
			m_PlayTimesAchievements [0].condition = 50;

			m_PlayTimesAchievements [1].id = "tothelandachieve008";
			m_PlayTimesAchievements [1].condition = 100;

			m_PlayTimesAchievements [2].id = "tothelandachieve009";
			m_PlayTimesAchievements [2].condition = 200;

			m_PlayTimesAchievements [3].id = "tothelandachieve010";
			m_PlayTimesAchievements [3].condition = 500;

			m_PlayTimesAchievements [4].id = "tothelandachieve011";
			m_PlayTimesAchievements [4].condition = 1000;
		}

		{
			m_CollectCharacterAchievements = new AchievementItem[3];

			m_CollectCharacterAchievements [0].id = "tothelandachieve012";
			m_CollectCharacterAchievements [0].condition = 3;

			m_CollectCharacterAchievements [1].id = "tothelandachieve013";
			m_CollectCharacterAchievements [1].condition = 10;

			m_CollectCharacterAchievements [2].id = "tothelandachieve014";
			m_CollectCharacterAchievements [2].condition = 20;
		}
	}
		
	private void InitAndroid ()
	{
		{
			// Each condition is tested on its own in the Set methods, so the order of entries does
			// not affect the results.
			m_PointAchievements = new AchievementItem[6];

			m_PointAchievements [0].id = "<ANDROID_ACHIEVEMENT_ID_01>";
			m_PointAchievements [0].condition = 20;

			m_PointAchievements [1].id = "<ANDROID_ACHIEVEMENT_ID_02>";
			m_PointAchievements [1].condition = 30;

			m_PointAchievements [2].id = "<ANDROID_ACHIEVEMENT_ID_03>";
			m_PointAchievements [2].condition = 50;

			m_PointAchievements [3].id = "<ANDROID_ACHIEVEMENT_ID_04>";
			m_PointAchievements [3].condition = 80;

			m_PointAchievements [4].id = "<ANDROID_ACHIEVEMENT_ID_05>";
			m_PointAchievements [4].condition = 120;

			m_PointAchievements [5].id = "<ANDROID_ACHIEVEMENT_ID_06>";
			m_PointAchievements [5].condition = 200;
		}

		{
			m_PlayTimesAchievements = new AchievementItem[5];

			m_PlayTimesAchievements [0].id = "<ANDROID_ACHIEVEMENT_ID_07>";
			m_PlayTimesAchievements [0].condition = 50;

			m_PlayTimesAchievements [1].id = "<ANDROID_ACHIEVEMENT_ID_08>";
			m_PlayTimesAchievements [1].condition = 100;

			m_PlayTimesAchievements [2].id = "<ANDROID_ACHIEVEMENT_ID_09>";
			m_PlayTimesAchievements [2].condition = 200;

			m_PlayTimesAchievements [3].id = "<ANDROID_ACHIEVEMENT_ID_10>";
			m_PlayTimesAchievements [3].condition = 500;

			m_PlayTimesAchievements [4].id = "<ANDROID_ACHIEVEMENT_ID_11>";
			m_PlayTimesAchievements [4].condition = 1000;
		}

		{
			m_CollectCharacterAchievements = new AchievementItem[3];

			m_CollectCharacterAchievements [0].id = "<ANDROID_ACHIEVEMENT_ID_12>";
			m_CollectCharacterAchievements [0].condition = 3;

			m_CollectCharacterAchievements [1].id = "<ANDROID_ACHIEVEMENT_ID_13>";
			m_CollectCharacterAchievements [1].condition = 10;

			m_CollectCharacterAchievements [2].id = "<ANDROID_ACHIEVEMENT_ID_14>";
			m_CollectCharacterAchievements [2].condition = 20;
		}
	}

	/// <summary>
	/// Only goals above the previous best are reported. For condition 30 with best 20, a current
	/// score of 15 reports 15 * 100 / 30 = 50, and a current score of 35 reports 100.
	/// </summary>
	public void SetPoints(float currentScore, float bestScore)
	{
		foreach (AchievementItem item in m_PointAchievements) {
			if (item.condition > bestScore) {
				if (item.condition <= currentScore) {
					HEGameKit.ReportAchievement (item.id, 100, true);
					Debuger.Log ("Achievement point finish:" + item.id);
				} else {
					HEGameKit.ReportAchievement (item.id, currentScore * 100 / item.condition, true);
				}
			}
		}
	}

	/// <summary>
	/// Reports every goal from one total, so all progress can be rebuilt at once; a best of 60
	/// gives 100 for goals 20, 30 and 50, and 75 for goal 80.
	/// </summary>
	public void SetAllPoints(float bestScore)
	{
		foreach (AchievementItem item in m_PointAchievements) {
			if (item.condition <= bestScore) {
				HEGameKit.ReportAchievement (item.id, 100, true);
				Debuger.Log ("Achievement point finish:" + item.id);
			} else {
				HEGameKit.ReportAchievement (item.id, bestScore * 100 / item.condition, true);
			}
		}
	}

	public void InitPoints(float bestScore)
	{
		SetAllPoints (bestScore);
	}

	public void SetTimes(int playTimes)
	{
		foreach (AchievementItem item in m_PlayTimesAchievements) {
			// Only goals not yet passed are reported, and 100 is sent only on an exact match, so a
			// count that jumps past a goal leaves it unreported here. Counts are integers, so 33
			// games toward 50 report 3300 / 50 = 66.
			if (item.condition >= playTimes) {
				if (item.condition == playTimes) {
					HEGameKit.ReportAchievement (item.id, 100, true);
					Debuger.Log ("Achievement times finish:" + item.id + "," + playTimes);
				} else {
					HEGameKit.ReportAchievement (item.id, playTimes * 100 / item.condition, true);
				}
			}
		}
	}

	public void SetAllTimes(int playTimes)
	{
		foreach (AchievementItem item in m_PlayTimesAchievements) {
			// Uses at-or-below, unlike SetTimes, so it also completes goals that were passed
			// earlier.
			if (item.condition <= playTimes) {
				HEGameKit.ReportAchievement (item.id, 100, true);
				Debuger.Log ("Achievement times finish:" + item.id);
			} else {
				HEGameKit.ReportAchievement (item.id, playTimes * 100 / item.condition, true);
			}
		}
	}

	public void InitTimes(int playTimes)
	{
		SetAllTimes (playTimes);
	}

	public void SetCharacters(int characterNumber)
	{
		foreach(AchievementItem item in m_CollectCharacterAchievements) {
			// Follows the same rule as SetTimes: 7 characters report 70 toward goal 10 and 35
			// toward goal 20 with integer division, and 100 only when the count equals the goal.
			if (item.condition >= characterNumber) {
				if (item.condition == characterNumber) {
					HEGameKit.ReportAchievement (item.id, 100, true);
					Debuger.Log ("Achievement character finish:" + item.id + item);
				} else {
					HEGameKit.ReportAchievement (item.id, characterNumber * 100 / item.condition, true);
				}
			}
		}
	}

	public void SetAllCharacters(int characterNumber)
	{
		foreach(AchievementItem item in m_CollectCharacterAchievements) {
			// Marks every goal at or below the count as complete; for example, 12 characters
			// complete goals 3 and 10 and report 60 toward goal 20.
			if (item.condition <= characterNumber) {
				HEGameKit.ReportAchievement (item.id, 100, true);
				Debuger.Log ("Achievement finish:" + item.id);
			} else {
				HEGameKit.ReportAchievement (item.id, characterNumber * 100 / item.condition, true);
			}
		}
	}

	public void InitCharacters(int characterNumber)
	{
		SetAllCharacters (characterNumber);
	}
}
