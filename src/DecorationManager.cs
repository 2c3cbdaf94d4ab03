/*
 * Spawns a decoration bottle as the shared game score climbs. The first check fires at a set
 * score, and later checks fire after each further fixed gain in score; each check spawns a bottle
 * only if a random roll passes. Reset removes the newest bottle and restarts the score counting.
 */
using System;
using UnityEngine;

public class DecorationManager: MonoBehaviour
{
	[SerializeField]
	private GameObject m_Bottle;
	[SerializeField]
	private int m_BottleAppearScore = 50;
	[SerializeField]
	private int m_BottleAppearDeltaScore = 20;
	[SerializeField]
	private int m_BottleAppearProbability = 50;
	[SerializeField]
	private float m_BottleAppearHigh = -1.5f;

	private int m_LastCheckScore = 0;
	private GameObject m_ActiveBottle = null;

	void Start ()
	{

	}


	void Update ()
	{
		int curScore = UnitySingleton<GameController>.Instance.score;
		// A last-check score of zero means no check has happened yet; with the defaults, checks
		// fire at 50, then 70, 90 and so on.
		if (m_LastCheckScore == 0 ? curScore >= m_BottleAppearScore : curScore - m_LastCheckScore >= m_BottleAppearDeltaScore) {
			ShowBottle ();
			m_LastCheckScore = curScore;
		}
	}
		
	private void ShowBottle ()
	{
		// Range with int bounds returns 1 to 99, so the default of 50 shows a bottle on 50 of 99
		// rolls.
		if (UnityEngine.Random.Range (1, 100) > m_BottleAppearProbability) {
			return;
		}

		GameObject bottleObj = GameObject.Instantiate (m_Bottle);
		bottleObj.transform.SetParent (this.transform);
		// A viewport x of 1.5 lies half a screen width past the right edge.
		Vector3 position = Camera.main.ViewportToWorldPoint (new Vector3 (1.5f, 0, 0));
		position.y = m_BottleAppearHigh;
		position.z = 0;
		bottleObj.transform.localPosition = position;
		m_ActiveBottle = bottleObj;
	}

	public void Clear ()
	{
	}

	public void Reset ()
	{
		if (m_ActiveBottle) {
			GameObject.Destroy (m_ActiveBottle);
			m_ActiveBottle = null;
		}
		m_LastCheckScore = 0;
	}
}
