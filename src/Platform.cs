/*
 * The floaters of the level, on a child of the Stage. AddFloater lays them left to right from
 * generatePos (in the Platform's local space: the x of the last floater added) and numbers their
 * Boxes from 1, the boat being step 0; the Player reports touching, settling on and leaving
 * floaters, and the Platform starts the floater's bobbing, rolls birds, drops the floaters left
 * behind and asks the Stage for more level when few floaters are left ahead.
 */
using UnityEngine;
using System.Collections;

public class Platform : MonoBehaviour
{
	[SerializeField]
	private Vector2 m_StartGeneratePos = Vector2.zero;
	[SerializeField]
	private RewardManager m_RewardManager;
	[SerializeField]
	private DieTipManager m_DieTipManager;
	[SerializeField]
	private BlockManager m_BlockManager;

	// Models for RandomGenerate, used when the Stage has no repeat segments.
	[SerializeField]
	private GameObject[] m_FloaterModels;
	[SerializeField]
	private int m_RandomCount = 5;
	[SerializeField]
	private float m_RandomGapMin = 2.5f;
	[SerializeField]
	private float m_RandomGapMax = 4f;

	// More level is generated once this few floaters or fewer are left ahead of the player.
	[SerializeField]
	private int m_GenerateAheadCount = 3;

	private Vector2 m_GeneratePos;
	private int m_StartIndex = 1;
	private bool m_InPlatform = false;
	private ArrayList m_CreatedFloaters = new ArrayList();
	private GameObject m_EndFloater;

	void Awake()
	{
		m_GeneratePos = m_StartGeneratePos;
	}

	public static Vector2 GetFloaterSize(GameObject floater)
	{
		SpriteRenderer sr = floater.GetComponentInChildren<SpriteRenderer>();
		Vector3 size = sr.sprite.bounds.size;
		Vector3 scale = sr.transform.lossyScale;
		return new Vector2(size.x * scale.x, size.y * scale.y);
	}

	public GameObject AddFloater(GameObject model, float gapX, bool isLast)
	{
		GameObject floater = Instantiate(model);
		floater.SetActive(true);
		Transform floaterTransform = floater.transform;
		floaterTransform.parent = transform;
		floaterTransform.localPosition = new Vector3(m_GeneratePos.x + gapX, m_GeneratePos.y + model.transform.localPosition.y, 0);
		floater.GetComponent<Box>().index = m_StartIndex;
		m_StartIndex++;

		// A ground block (fish or whale) may sit in the water between the previous floater's right
		// edge and this one's left edge.
		if (m_CreatedFloaters.Count > 0) {
			GameObject previous = m_CreatedFloaters[m_CreatedFloaters.Count - 1] as GameObject;
			float from = previous.transform.position.x + GetFloaterSize(previous).x / 2;
			float to = floaterTransform.position.x - GetFloaterSize(floater).x / 2;
			if (m_BlockManager.NeedGenerateBlock(m_StartIndex, to - from)) {
				m_BlockManager.CreateBlock(new Vector2((from + to) / 2, 0));
			}
		}

		m_CreatedFloaters.Add(floater);
		m_GeneratePos.x = floaterTransform.localPosition.x;
		if (isLast) {
			m_EndFloater = floater;
		}
		return floater;
	}

	public void RandomGenerate()
	{
		for (int i = 0; i < m_RandomCount; i++) {
			GameObject model = m_FloaterModels[Random.Range(0, m_FloaterModels.Length)];
			AddFloater(model, Random.Range(m_RandomGapMin, m_RandomGapMax), i == m_RandomCount - 1);
		}
	}

	public void ActiveFloter(GameObject floater, Vector3 footPosition)
	{
		Shake shake = floater.GetComponent<Shake>();
		shake.contactPosition = footPosition;
		shake.StartUpDown();
	}

	public void FallToFloter(GameObject floater)
	{
		int index = floater.GetComponent<Box>().index;
		m_BlockManager.ArriveFloter(index);
		// A bird by index, but never on two landings in a row.
		if (m_BlockManager.haveAppear) {
			m_BlockManager.haveAppear = false;
		} else if (m_BlockManager.HaveTriggerBlock(index)) {
			m_BlockManager.CreateBird();
			m_BlockManager.haveAppear = true;
		}
		if (m_EndFloater.GetComponent<Box>().index - index <= m_GenerateAheadCount) {
			GetComponentInParent<Stage>().GenerateRepeat();
		}
	}

	// The player jumped distance floaters ahead: the ones behind it go.
	public void RemoveFront(int distance)
	{
		for (int i = 0; i < distance && m_CreatedFloaters.Count > 1; i++) {
			Destroy(m_CreatedFloaters[0] as GameObject);
			m_CreatedFloaters.RemoveAt(0);
		}
	}

	public void Clear()
	{
		for (int i = 0; i < m_CreatedFloaters.Count; i++) {
			Destroy(m_CreatedFloaters[i] as GameObject);
		}
		m_CreatedFloaters.Clear();
		m_EndFloater = null;
		m_GeneratePos = m_StartGeneratePos;
		m_StartIndex = 1;
		m_InPlatform = false;
		m_BlockManager.Clear();
		m_RewardManager.Clear();
		m_DieTipManager.Clear();
	}

	public Vector2 generatePos {
		get {
			return m_GeneratePos;
		}
	}

	public int startIndex {
		get {
			return m_StartIndex;
		}
	}

	public bool inPlatform {
		get {
			return m_InPlatform;
		}
		set {
			m_InPlatform = value;
		}
	}

	public ArrayList createdFloaters {
		get {
			return m_CreatedFloaters;
		}
	}

	public RewardManager rewardManager {
		get {
			return m_RewardManager;
		}
	}

	public DieTipManager dieTipManager {
		get {
			return m_DieTipManager;
		}
	}
}
