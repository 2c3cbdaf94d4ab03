/*
 * Spawns gold pickups under its own transform and tracks them in m_Rewards. Callers ask
 * NeedGenerateReward for each step and then call AddReward with a floater's local span. Update
 * destroys tracked rewards once they are inactive, as after pickup, or have passed the left edge
 * of the camera view, and Clear destroys the rest.
 */
using UnityEngine;
using System.Collections;

public class RewardManager : MonoBehaviour {

	[SerializeField]
	private GameObject m_GoldObject;
	[SerializeField]
	private float m_CreateRewardHighMin = 1.2f;
	[SerializeField]
	private int m_CreateRewardDistanceMin = 3;

	[SerializeField]
	private int m_CreateRewardDistanceMax = 4;

	[SerializeField]
	private int m_CreateRewardStartIndex;

	[SerializeField]
	private float m_RewardCreateOffsetFloter = 0.2f;

	private int m_LastCreateStep = 0;
	private ArrayList m_Rewards = new ArrayList();

	[SerializeField]
	private Camera m_Camera;

	/// <summary>
	/// The serialized camera is replaced by the main camera here.
	/// </summary>
	void Start () {
		m_Camera = Camera.main;
	}

	void Update () {
		GameObject reward = null;
		// Iterates backward so RemoveAt does not skip entries.
		for (int i = m_Rewards.Count - 1;i >= 0; i--) {
			reward = m_Rewards[i] as GameObject;
			if (!reward.activeInHierarchy) {
				m_Rewards.RemoveAt(i);
				GameObject.DestroyObject(reward);
			}
			else if(IsOutCamera(reward)) {
				m_Rewards.RemoveAt(i);
				GameObject.DestroyObject(reward);
			}
		}
	}

	private bool IsOutCamera(GameObject reward)
	{
		Vector3 pos = reward.transform.position;
		Vector3 viewPos = m_Camera.WorldToViewportPoint(pos);
		return viewPos.x < 0f;
	}

	/// <summary>
	/// After the start index, returns true when at least m_CreateRewardDistanceMax steps have
	/// passed since the last reward, or exactly m_CreateRewardDistanceMin with a roll of 51 to 99
	/// out of 1 to 99, a 49 in 99 chance. Example with defaults and last step 10: step 13 is about
	/// a coin flip, step 14 is certain. A true result records the step.
	/// </summary>
	public bool NeedGenerateReward(int step)
	{
		if (step > m_CreateRewardStartIndex) {
			int space = step-m_LastCreateStep;
			if (space >= m_CreateRewardDistanceMax) {
				m_LastCreateStep = step;
				return true;
			}
			else if (space == m_CreateRewardDistanceMin && Random.Range(1,100) > 50){
				m_LastCreateStep = step;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// The span is inset by m_RewardCreateOffsetFloter on both sides. The height follows the jump
	/// arc for the player's jump force under gravity -40 at the distance from the span start,
	/// raised by m_CreateRewardHighMin.
	/// </summary>
	public void AddReward(float localFromX,float localToX)
	{
		float jumpForce = UnitySingleton<GameController>.Instance.player.GetComponent<Player>().jumpForce;
		localFromX += m_RewardCreateOffsetFloter;
		localToX -= m_RewardCreateOffsetFloter;
		float randomX = Random.Range(localFromX,localToX);
		float randomY = GeoUtil.CalcJumpCoordY(jumpForce,-40f,randomX - localFromX);
		AddReward(new Vector2(randomX,m_CreateRewardHighMin + randomY));
	}

	public void AddReward(Vector2 localPos)
	{
		AddGold(localPos);
	}

	public void AddGold(Vector2 localPos)
	{
		GameObject gold = Instantiate(m_GoldObject);
		gold.transform.parent = this.transform;
		gold.transform.localPosition = localPos;
		
		m_Rewards.Add(gold);
	}

	public void Clear()
	{
		for (int i = m_Rewards.Count - 1;i >= 0;i--) {
			Destroy(m_Rewards[i] as GameObject);
		}
		m_Rewards.Clear();
		m_LastCreateStep = 0;
	}
}
