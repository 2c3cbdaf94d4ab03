/*
 * Animates a transform with two eased loops: a bob of local y around a rest position, and a tilt
 * of local z rotation between two angle limits. StartUpDown and StartWaggle set each loop's from,
 * to and timer and add its bit to m_Status. Update then advances whichever loops m_Status selects,
 * once per unpaused frame. Stop zeroes the local transform and halts updates; Restore resumes the
 * loops from their stored timers and directions.
 */
using UnityEngine;

public class AnimWaggle : MonoBehaviour {

	[SerializeField]
	private bool m_Anable = false;			// Waggle処理するか否か
	[SerializeField]
	private State	m_Status = State.None;
	[SerializeField]
	private float m_RotationMin = -40;
	[SerializeField]
	private float m_RotationMax = 40;
	[SerializeField]
	private float m_TurnDuration = 1.8f; // 毎秒
	private float m_TurnDistance = -40;
	private float m_StartRotation = 0.0f;
	private float m_TurnElapsed;
	/// <summary>
	/// Direction of the swing leg that just finished. Negative means the next leg runs from
	/// m_RotationMin up to m_RotationMax.
	/// </summary>
	private int m_Sign = -1;
	private float m_TurnFrom;
	private float m_TurnTo;
	
	private static float Gravity = 9.8f; // 毎秒
	private Vector3 m_StartPosition = Vector3.zero;
	[SerializeField]
	private float m_UpDownDuration = 0.9f;
	private float M_DeltaDistanceFromBalance = 0f;
	[SerializeField]
	private float m_UpDownMin = 0f;
	[SerializeField]
	private float m_UpDownMax = 0.4f;
	private int m_UpDownSign = -1;

	private float m_UpDownElapsed = 0f;
	private float m_UpDownDistance = 0f;
	private float m_UpDownFrom = 0f;
	private float m_UpDownTo = 0f;

	private float m_lastDelta = 0f;

	private Transform m_Transform;

	/// <summary>
	/// Values combine by bitwise OR: UpDown (1) | Waggle (2) gives All (3), which Update runs as
	/// bob then tilt.
	/// </summary>
	public enum State {
		None = 0,
		UpDown = 1,
		Waggle = 2,
		All = 3,
	}

	void Start () {
		m_Transform = GetComponent<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Returning before any timer update means paused frames add no time, so the loops resume
		// exactly where they stopped.
		if(GameEngine.instance.pause) return;
		if (!m_Anable)  return;
		
		if (m_Status == State.UpDown) {
			UpDown();
		} else if (m_Status == State.Waggle) {
			Waggle ();
		} else if (m_Status == State.All) {
			UpDown ();
			Waggle ();
		}
	}
	private void Waggle() {
		m_TurnElapsed += Time.deltaTime;
		if (m_TurnElapsed < m_TurnDuration) {
			m_StartRotation = Easing.EaseInOutQuad (m_TurnElapsed, m_TurnFrom, m_TurnDistance, m_TurnDuration);
		} else {
			m_StartRotation = m_TurnTo;
			// Subtracting the duration rather than zeroing keeps the overshoot: with duration 1.8
			// and elapsed 1.85, the next leg starts at 0.05.
			m_TurnElapsed -= m_TurnDuration;
			if (m_Sign < 0) {
				m_TurnTo = m_RotationMax;
				m_TurnFrom = m_RotationMin;
				m_TurnDistance = m_TurnTo - m_TurnFrom;
			} else {
				m_TurnTo = m_RotationMin;
				m_TurnFrom = m_RotationMax;
				m_TurnDistance = m_TurnTo - m_TurnFrom;
			}
			m_Sign *= -1;
		}
		Vector3 angles = m_Transform.localEulerAngles;
		angles.z = m_StartRotation;
		m_Transform.localEulerAngles = angles;
	}
	
	private void UpDown () {
		m_UpDownElapsed += Time.deltaTime;
		if (m_UpDownElapsed < m_UpDownDuration) {
			M_DeltaDistanceFromBalance = Easing.EaseInOutQuad (m_UpDownElapsed, m_UpDownFrom, m_UpDownDistance, m_UpDownDuration);
		} else {
			M_DeltaDistanceFromBalance = m_UpDownTo;
			m_UpDownElapsed -= m_UpDownDuration;
			if (m_UpDownSign < 0) {
				m_UpDownTo = m_UpDownMax;
				m_UpDownFrom = m_UpDownMin;
				m_UpDownDistance = m_UpDownTo - m_UpDownFrom;
			} else {
				m_UpDownTo = m_UpDownMin;
				m_UpDownFrom = m_UpDownMax;
				m_UpDownDistance = m_UpDownTo - m_UpDownFrom;
			}
			m_UpDownSign *= -1;
		}
		
		// The offset is added to the y captured by StartUpDown; x and z keep whatever the
		// transform already has.
		Vector3 pos = m_Transform.localPosition;
		pos.y = m_StartPosition.y + M_DeltaDistanceFromBalance;
		m_Transform.localPosition = pos;
	}

	/// <summary>
	/// Starts the up down.
	/// </summary>
	/// <param name="sign">Initial waggle direction.</param>
	public void StartUpDown(int sign) {
		// A call while already running is ignored, so the recorded rest position is never replaced
		// by a mid-bob y.
		if(m_Anable) return;
		m_Anable = true;
		m_Status |= State.UpDown;
		m_StartPosition = m_Transform.localPosition;
		M_DeltaDistanceFromBalance = 0f;
		// With the defaults the first leg rises from 0 to 0.4. The positive sign makes the next
		// leg fall back from max to min.
		m_UpDownSign = 1;
		m_UpDownFrom = m_UpDownMin;
		m_UpDownTo = m_UpDownMax;
		m_UpDownDistance = m_UpDownTo - m_UpDownFrom;
		m_UpDownElapsed = 0f;
		m_lastDelta = 0f;
		StartWaggle (sign);
	}

	/// <summary>
	/// Starts the waggle.
	/// </summary>
	/// <param name="sign">Initial waggle direction.</param>
	public void StartWaggle(int sign) {
		m_Status |= State.Waggle;
		m_StartRotation = 0.0f;
		m_Sign = sign;
		m_Anable = true;
		// Example: sign -1 with the ±40 defaults gives from 40, to -40 and distance -80.
		if (m_Sign < 0) {
			m_TurnFrom = m_RotationMax;
			m_TurnTo = m_RotationMin;
		} else {
			m_TurnFrom = m_RotationMin;
			m_TurnTo = m_RotationMax;
		}
		m_TurnDistance = m_TurnTo - m_TurnFrom;
		// Starting the timer at half the duration begins the first swing midway in time rather
		// than at an end.
		m_TurnElapsed = m_TurnDuration / 2f;
	}
	
	/// <summary>
	/// Stop this instance.
	/// </summary>
	public void Stop() {
		m_Anable = false;
		// Local rotation and position go to zero, not to the captured rest values.
		m_Transform.localEulerAngles = Vector3.zero;
		m_Transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Restore this instance.
	/// </summary>
	public void Restore() {
		// Timers, legs and m_Status are untouched, so the next frame continues the loops from
		// their stored state.
		m_Anable = true;
	}

	/// <summary>
	/// Jumpable this instance.
	/// </summary>
	public bool Jumpable() {
		// True for any of the three non-None values.
		return m_Status == State.UpDown || m_Status == State.Waggle || m_Status == State.All;
	}
}
