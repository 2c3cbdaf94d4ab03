/*
 * Rocks an object continuously in world space with two eased ping-pong loops, one on y position
 * and one on z rotation. Each loop moves between its base value plus a min offset and plus a max
 * offset. Start captures both bases from the transform and aims each loop first toward base plus
 * min. Update then advances rotation and position each frame, unless paused (without
 * m_IgnorePause) or stopped.
 */
using UnityEngine;

public class BoatWaggle : MonoBehaviour {

	[SerializeField]
	private bool m_Enable = true;
	[SerializeField]
	private float m_PositionMin = -0.05f;
	[SerializeField]
	private float m_PositionMax = 0.1f;
	[SerializeField]
	private float m_PositionDuration = 0f;
	private float m_StartPosition = 0f;
	private float m_PositionFrom;
	private float m_PositionTo;
	[SerializeField]
	private float m_PositionElapsed = 0;
	private float m_PositionDistance;
	private int m_PositionSign;

	[SerializeField]
	private float m_RotationMin = -3f;
	[SerializeField]
	private float m_RotationMax = 1f;
	[SerializeField]
	private float m_RotationDuration = 0;
	private float m_StartRotation = 0;
	private float m_RotationFrom;
	private float m_RotationTo;
	[SerializeField]
	private float m_RotationElapsed = 0;
	private float m_RotationDistance;
	private int m_RotationSign;

	[SerializeField]
	private bool m_IgnorePause = false;

	private Transform m_Transform;
	
	void Start () {
		m_Transform = GetComponent<Transform> ();

		m_StartPosition = m_Transform.position.y;
		m_PositionSign = -1;
		m_PositionFrom = m_StartPosition;
		// The first leg goes from the base down to base plus min, e.g. y 2 to 1.95 with the
		// defaults.
		m_PositionTo = m_StartPosition + m_PositionMin;
		m_PositionDistance = m_PositionTo - m_PositionFrom;

		m_StartRotation = m_Transform.eulerAngles.z;
		m_RotationSign = -1;
		m_RotationFrom = m_StartRotation;
		m_RotationTo = m_StartRotation + m_RotationMin;
		m_RotationDistance = m_RotationTo - m_RotationFrom;
	}
	
	// Update is called once per frame
	void Update () {
		if(!m_IgnorePause && GameEngine.instance.pause) return;
		if (!m_Enable) return;
		Rotate ();
		Translate ();
	}

	private void Translate () {
		m_PositionElapsed += Time.deltaTime;
		float pos = 0;
		if (m_PositionElapsed < m_PositionDuration) {
			pos = Easing.EaseInOutCubic (m_PositionElapsed, m_PositionFrom, m_PositionDistance, m_PositionDuration);
		} else {
			pos = m_PositionTo;
			// Zeroing rather than subtracting the duration drops the overshoot, so each new leg
			// starts its timer from 0.
			m_PositionElapsed = 0;
			// A negative sign means the last leg ended at min, so the next runs min to max; the
			// sign then flips.
			if (m_PositionSign < 0) {
				m_PositionTo = m_StartPosition + m_PositionMax;
				m_PositionFrom = m_StartPosition + m_PositionMin;
				m_PositionDistance = m_PositionTo - m_PositionFrom;
			} else {
				m_PositionTo = m_StartPosition + m_PositionMin;
				m_PositionFrom = m_StartPosition + m_PositionMax;
				m_PositionDistance = m_PositionTo - m_PositionFrom;
			}
			m_PositionSign *= -1;
		}
		
		Vector3 angles = m_Transform.position;
		angles.y = pos;
		m_Transform.position = angles;
	}

	private void Rotate() {
		m_RotationElapsed += Time.deltaTime;
		float rot = 0;
		if (m_RotationElapsed < m_RotationDuration) {
			rot = Easing.EaseInOutCubic (m_RotationElapsed, m_RotationFrom, m_RotationDistance, m_RotationDuration);
		} else {
			rot = m_RotationTo;
			m_RotationElapsed = 0;
			if (m_RotationSign < 0) {
				m_RotationTo = m_StartRotation + m_RotationMax;
				m_RotationFrom = m_StartRotation + m_RotationMin;
				m_RotationDistance = m_RotationTo - m_RotationFrom;
			} else {
				m_RotationTo = m_StartRotation + m_RotationMin;
				m_RotationFrom = m_StartRotation + m_RotationMax;
				m_RotationDistance = m_RotationTo - m_RotationFrom;
			}
			m_RotationSign *= -1;
		}
		
		// Only z is written, keeping x and y. The value is an absolute world angle, not an offset
		// added to the current one.
		Vector3 angles = m_Transform.eulerAngles;
		angles.z = rot;
		m_Transform.eulerAngles = angles;
	}
	
	public void Stop() {
		m_Enable = false;
	}
	public void Restore() {
		m_Enable = true;
	}
}
