/*
 * Places markers along the path where the player last died and where selected friends' scores
 * fall. Init turns the friend score table into a few steps near the best score, each mapped to a
 * friend profile. CheckDieTip is then called with a path index and position and spawns the
 * matching markers. Clear destroys every spawned marker and drops the friend steps; the marker
 * lists exist only after Start.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DieTipManager : MonoBehaviour
{
	[SerializeField]
	private GameObject m_DieTip;
	[SerializeField]
	private GameObject m_FriendDieTip;
	[SerializeField]
	private float m_SelfDieTipHigh = -0.5f;
	[SerializeField]
	private float m_FriedDieTipHigh;

	/// <summary>
	/// Spawned marker objects, kept so Clear can destroy them.
	/// </summary>
	private ArrayList m_DieTips;
	private ArrayList m_FriendDieTips;
	/// <summary>
	/// Friend steps, sorted ascending, and the profile for each step; when two scores give the same
	/// step, only the last profile written is kept.
	/// </summary>
	private ArrayList m_FriendSteps;
	private Dictionary<int, HEUserProfile> m_FriendDatas;

	//每步相对分
	[SerializeField]
	private float m_ScoreToStepRate = 0.7f;
	//接近最高分
	private int m_NearBestScoreDelta = 3;
	//最高分前出现数
	private int m_BeforeBestScoreAppearCount = 2;
	//最高分后出现数
	private int m_AfterBestScoreAppearCount = 2;

	private int m_BeforeBestScore;
	private int m_AfterBestScore;

	void Start ()
	{
		m_DieTips = new ArrayList ();
		m_FriendDieTips = new ArrayList ();
	}

	void Update ()
	{

	}

	public void Init ()
	{
		if (GameDataManager.Instance.friendScores != null) {
			SetFriendScores (GameDataManager.Instance.friendScores);
		}
	}

	public void Clear ()
	{
		for (int i = 0; i < m_DieTips.Count; i++) {
			GameObject.Destroy (m_DieTips [i] as GameObject);
		}
		m_DieTips.Clear ();

		for (int i = 0; i < m_FriendDieTips.Count; i++) {
			GameObject.Destroy (m_FriendDieTips [i] as GameObject);
		}
		m_FriendDieTips.Clear ();

		if (m_FriendSteps != null) {
			m_FriendSteps.Clear ();
		}
		if (m_FriendDatas != null) {
			m_FriendDatas.Clear ();
		}
	}

	public void CheckDieTip (int index, Vector3 pos)
	{
		// Both checks shift by 2 between the stored die position or friend step and the path
		// index.
		if (IsLastDiePosition (index)) {
			AddDieTip (pos);
		}
		if (HaveFriendDie (index - 2)) {
			AddFriendDieTip (pos, m_FriendDatas [index - 2].HeadImage);
		}
	}

	public bool IsLastDiePosition (int index)
	{
		return LocalDataManager.Instance.lastDiePosition + 2 == index;
	}

	/// <summary>
	/// Example at rate 0.7: scores 3 and 4 give 2.1 and 2.8, both of which ceil to step 3;
	/// StepToScore(3) floors 4.28 to 4, so the two methods are not exact inverses.
	/// </summary>
	public int ScoreToStep (int score)
	{
		return (int)Mathf.Ceil (score * m_ScoreToStepRate);
	}

	public int StepToScore (int step)
	{
		return (int)Mathf.Floor (step / m_ScoreToStepRate);
	}

	/// <summary>
	/// Returns null for null or empty input. Otherwise, when the best score is above 10, it returns
	/// the score nearest the best plus up to two random scores below it and two above it; at 10 or
	/// below, it returns up to two random scores that are not above the best.
	/// </summary>
	public ArrayList FilterScores (Dictionary<int, HEUserProfile> scores)
	{
		if (scores == null || scores.Count == 0) {
			return null;
		}

		ArrayList sortedScores = new ArrayList ();
		foreach (KeyValuePair<int, HEUserProfile> kvp in scores) {
			sortedScores.Add (kvp.Key);
		}
		sortedScores.Sort ();

		ArrayList retScores = new ArrayList ();

		int bestScore = (int)GameDataManager.Instance.BestScore;
		if (bestScore > 10) {
			int scoreDistanceMin = 99999999;
			int scoreDistance = 0;
			int bestScoreIndex = -1;

			// Keys are unique and sorted ascending, so the distance to the best falls and then
			// rises; the first index where it stops falling places the nearest score at i - 1.
			// Example: best 40 and scores 10, 35, 60 give distances 30, 5, 20, so index 1 (35) is
			// chosen.
			for (int i = 0; i < sortedScores.Count && bestScoreIndex == -1; i++) {
				scoreDistance = bestScore - (int)sortedScores [i];
				if (scoreDistance == 0) {
					bestScoreIndex = i;
				} else if (scoreDistance > 0) {
					if (scoreDistance < scoreDistanceMin) {
						scoreDistanceMin = scoreDistance;
					} else {
						bestScoreIndex = i - 1;
					}
				} else {
					scoreDistance = -scoreDistance;
					if (scoreDistance < scoreDistanceMin) {
						scoreDistanceMin = scoreDistance;
					} else {
						bestScoreIndex = i - 1;
					}
				}
			}

			// The distance never rose, so the last and largest score is the nearest.
			if (bestScoreIndex == -1) {
				bestScoreIndex = sortedScores.Count - 1;
			}
			retScores.Add (sortedScores [bestScoreIndex]);

			ArrayList before = new ArrayList ();
			for (int i = 0; i < bestScoreIndex; i++) {
				before.Add (i);
			}
			// Removing each picked index keeps the random picks distinct.
			for (int i = 0; before.Count > 0 && i < m_BeforeBestScoreAppearCount; i++) {
				int index = UnityEngine.Random.Range (0, before.Count);
				retScores.Add (sortedScores [(int)before [index]]);
				before.RemoveAt (index);
			}

			ArrayList after = new ArrayList ();
			for (int i = bestScoreIndex + 1; i < sortedScores.Count; i++) {
				after.Add (i);
			}
			for (int i = 0;  0 < after.Count && i < m_AfterBestScoreAppearCount; i++) {
				int index = UnityEngine.Random.Range (0, after.Count);
				retScores.Add (sortedScores [(int)after [index]]);
				after.RemoveAt (index);
			}
		} else {
			ArrayList before = new ArrayList ();
			// Sorted order lets the scan stop at the first score above the best.
			for (int i = 0; i < sortedScores.Count; i++) {
				if ((int)sortedScores [i] <= bestScore) {
					before.Add (i);
				} else {
					break;
				}
			}
			for (int i = 0; 0 < before.Count && i < m_BeforeBestScoreAppearCount; i++) {
				int index = UnityEngine.Random.Range (0, before.Count);
				retScores.Add (sortedScores [(int)before [index]]);
				before.RemoveAt (index);
			}
		}
			
		return retScores;
	}

	public void SetFriendScores (Dictionary<int, HEUserProfile> scores)
	{
		ArrayList selectedScores = FilterScores (scores);
		if (selectedScores != null) {
			m_FriendSteps = new ArrayList ();
			m_FriendDatas = new Dictionary<int, HEUserProfile> ();

			for (int i = 0; i < selectedScores.Count; i++) {
				int score = (int)selectedScores [i];
				int step = ScoreToStep (score);
				m_FriendSteps.Add (step);
				// The input is keyed by score, so each picked score looks up its own profile,
				// which is then stored under its step.
				m_FriendDatas [step] = scores [score];
			}
			m_FriendSteps.Sort ();
		}
	}

	public bool HaveFriendDie (int index)
	{
		// Linear scan of the steps; returns false when no friend scores were set.
		if (m_FriendSteps == null || m_FriendSteps.Count == 0) {
			return false;
		}

		for (int i = 0; i < m_FriendSteps.Count; i++) {
			int d = (int)m_FriendSteps [i];
			if (d == index) {
				return true;
			}
		}
		return false;
	}

	public void AddDieTip (Vector3 pos)
	{
		GameObject dieTipObj = GameObject.Instantiate (m_DieTip);
		dieTipObj.transform.SetParent (this.transform);

		// Only the height is overridden; x and z come from the caller.
		pos.y = m_SelfDieTipHigh;
		dieTipObj.transform.localPosition = pos;

		m_DieTips.Add (dieTipObj);
	}

	public void AddFriendDieTip (Vector3 pos, Texture2D texture)
	{
		GameObject dieTipObj = GameObject.Instantiate (m_FriendDieTip);
		dieTipObj.transform.SetParent (this.transform);
		pos.y = m_FriedDieTipHigh;
		dieTipObj.transform.localPosition = pos;

		FriendDieTip friendDieTip = dieTipObj.GetComponent<FriendDieTip> ();
		friendDieTip.head.sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		float maxWidth = 55;
		// Scales the texture so its longer side spans 55 pixels; for example, a 110 by 220 texture
		// gives min(0.5, 0.25) = 0.25.
		float ratio = Mathf.Min (maxWidth / texture.width, maxWidth / texture.height);
		friendDieTip.head.transform.localScale = new Vector3 (ratio, ratio);

		m_FriendDieTips.Add (dieTipObj);
	}
}
