/*
 * The aiming guide: while updateEnable, lays m_DotCount points (and dots, when a dot prefab is set)
 * along the arc the player would fly if it jumped now, m_DotInterval seconds of flight apart,
 * starting at the player's position.
 */
using UnityEngine;

public class GuideLine : MonoBehaviour
{
	[SerializeField]
	private GameObject m_Dot;
	[SerializeField]
	private int m_DotCount = 8;
	[SerializeField]
	private float m_DotInterval = 0.06f;

	private bool m_UpdateEnable = false;
	private Vector3[] m_Points;
	private GameObject[] m_Dots;
	private Transform m_Transform;
	private Player m_Player;

	void Awake()
	{
		m_Transform = GetComponent<Transform>();
		m_Player = GetComponent<Player>();
	}

	void Update()
	{
		if (!m_UpdateEnable || m_Points == null) {
			return;
		}
		Vector3 velocity = GeoUtil.JumpVelocity(m_Player.jumpForce, m_Transform.eulerAngles.z);
		Vector3 gravity = Physics2D.gravity;
		Vector3 start = m_Transform.position;
		for (int i = 0; i < m_Points.Length; i++) {
			float t = i * m_DotInterval;
			m_Points[i] = start + velocity * t + gravity * (0.5f * t * t);
			if (m_Dots != null) {
				m_Dots[i].transform.position = m_Points[i];
			}
		}
	}

	public void Play()
	{
		Clear();
		m_Points = new Vector3[m_DotCount];
		if (m_Dot) {
			m_Dots = new GameObject[m_DotCount];
			for (int i = 0; i < m_DotCount; i++) {
				m_Dots[i] = Instantiate(m_Dot);
			}
		}
	}

	public void Clear()
	{
		if (m_Dots != null) {
			for (int i = 0; i < m_Dots.Length; i++) {
				Destroy(m_Dots[i]);
			}
		}
		m_Dots = null;
		m_Points = null;
	}

	public bool updateEnable {
		get {
			return m_UpdateEnable;
		}
		set {
			m_UpdateEnable = value;
		}
	}

	public bool haveElement {
		get {
			return m_Points != null;
		}
	}
}
