/*
 * Gives an object a randomized idle wobble. Start picks a random starting angle, offset and
 * direction for each motion. Update ping-pongs world z rotation between m_Min and m_Max and local
 * y offset between m_PosMin and m_PosMax, unless paused (without m_IgnorePause) or stopped.
 */
using UnityEngine;

public class Waggle : MonoBehaviour {

	[SerializeField]
	private float m_Min = -5f;
	[SerializeField]
	private float m_Max = 5f;
	[SerializeField]
	private float m_Delta = 0.2f;

	[SerializeField]
	private float m_Speed = 0.5f;
	[SerializeField]
	private float m_PosMin = -0.05f;
	[SerializeField]
	private float m_PosMax = 0.1f;
	[SerializeField]
	private bool m_Enable = true;
	[SerializeField]
	private bool m_IgnorePause = false;
	private float m_StartRotation = 0;
	private Vector3 m_StartPosition;
	private int m_Sign = -1;
	private float m_Distance;
	private float m_PosSign = 1f;

	private Transform m_Transform;

	void Start () {
		m_Transform = GetComponent<Transform> ();
		m_StartPosition = m_Transform.localPosition;
		m_StartRotation = UnityEngine.Random.Range(m_Min, m_Max);
		// Random.Range with ints excludes the upper bound, so values run 1 to 9 and 4 of 9 draws
		// give 1.
		if (UnityEngine.Random.Range (1, 10) > 5) {
			m_Sign = 1;
		} else {
			m_Sign = -1;
		}
		m_Distance = UnityEngine.Random.Range (m_PosMin, m_PosMax);
		if (UnityEngine.Random.Range (1, 10) > 5) {
			m_PosSign = 1;
		} else {
			m_PosSign = -1;
		}
	}

	void Update () {
		if(!m_IgnorePause && GameEngine.instance.pause) return;
		if (!m_Enable) return;
		Vector3 angles = m_Transform.eulerAngles;
		// The angle moves by m_Delta each frame, unscaled by deltaTime, while the offset below
		// moves at m_Speed per second.
		m_StartRotation += m_Sign * m_Delta;
		angles.z = m_StartRotation;
		m_Transform.eulerAngles = angles;
		if (m_Sign > 0) {
			if (m_StartRotation >= m_Max) {
				m_Sign = -1;
			}
		} else {
			if (m_StartRotation <= m_Min) {
				m_Sign = 1;
			}
		}

		m_Distance += m_PosSign * (m_Speed * Time.deltaTime);
		m_Transform.localPosition = m_StartPosition + new Vector3 (0, m_Distance, 0);
		if (m_PosSign > 0) {
			if (m_Distance >= m_PosMax) {
				m_PosSign = -1;
			}
		} else {
			if (m_Distance <= m_PosMin) {
				m_PosSign = 1;
			}
		}
	}

	public void Stop() {
		m_Enable = false;
	}
	
	public void Restore() {
		m_Enable = true;
	}
}
