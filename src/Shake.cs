/*
 * Drives a body's hit reactions in FixedUpdate: a bob of world y around the position captured in
 * Start, a tilt of world z rotation, and a jump-out hop. A caller sets contactPosition and then
 * calls StartUpDown, StartWaggle or StartJumpOut. Each of these sets the legs, timer, ease
 * function and m_Status, which FixedUpdate matches exactly. The bob and the hop each end after two
 * legs and switch updates off, and both coordinate with an AnimWaggle among the children.
 */
using UnityEngine;

public class Shake : MonoBehaviour {

	[SerializeField]
	private bool m_Anable = false;			// Shake処理するか否か
	[SerializeField]
	private State	m_Status = State.None;
	[SerializeField]
	private float m_RotationMin = -45f;
	[SerializeField]
	private float m_RotationMax = 15f;
	[SerializeField]
	private float m_RotationDelta = 1f;
	[SerializeField]
	private float m_TurnDuration = 1f; // 毎秒
	private float m_TurnDistance = -40;
	private float m_StartRotation = 0.0f;
	private float m_TurnElapsed;
	private int m_Sign = -1;
	private float m_TurnFrom;
	private float m_TurnTo;
	[SerializeField]
	private float m_FallDownVelocity = -2f; // 毎秒
	[SerializeField]
	private float m_BuoyancyRatio = 20;
	
	private static float Gravity = 9.8f; // 毎秒
	private Vector3 m_StartPosition = Vector3.zero;
	[SerializeField]
	private float m_UpDownDuration = 1f;
	private float m_UpDuration = 0.625f;
	private float M_DeltaDistanceFromBalance = 0f;
	[SerializeField]
	private float m_UpDrag;
	[SerializeField]
	private float m_DownDrag;
	[SerializeField]
	private float m_UpDownMin = -1f;
	[SerializeField]
	private float m_UpDownMax = 1f;
	private int m_UpDownSign = -1;

	private float m_JumpOutUpDuration = 0.583f;
	private float m_JumpOutDownDuration = 0.417f;

	private bool m_FirstBottom = false;
	private float m_BalanceDistance = 0f;
	private float m_UpDownElapsed = 0f;
	private float m_UpDownDistance = 0f;
	private float m_UpDownFrom = 0f;
	private float m_UpDownTo = 0f;
	private Vector2 m_ContactPosition = Vector2.zero;

	private Transform m_Transform;

	[SerializeField]
	private AudioClip m_WaggleAudio;
	private AudioSource m_AudioSource;

	/// <summary>
	/// All (6) equals UpDown | Waggle. FixedUpdate compares with ==, so a combination such as
	/// UpDown | JumpOut runs nothing.
	/// </summary>
	public enum State {
		None = 0,
		LeftRight = 1,
		UpDown = 2,
		Waggle = 4,
		JumpOut = 8,
		All = 6,
	}

	void Start () {
		m_Transform = GetComponent<Transform> ();
		m_StartRotation = m_Transform.eulerAngles.z;
		m_AudioSource = GetComponent<AudioSource> ();
		m_TurnFrom = 0;
		m_TurnTo = m_RotationMin;
		m_TurnDistance = m_TurnTo - m_TurnFrom;
		m_StartPosition = m_Transform.position;
	}

	/// <summary>
	/// Set when the bob's second leg ends. The next FixedUpdate turns updates off, so the final
	/// position holds for one step first.
	/// </summary>
	bool m_NextStop = false;

	private delegate float EaseFun(float t, float b, float c, float d);

	/// <summary>
	/// Called as (elapsed, from, distance, duration). StartUpDown and StartJumpOut assign it, and
	/// UpDown2 and JumpOut call it.
	/// </summary>
	private EaseFun m_UpDownEaseFun;

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so each leg advances by that
	/// amount per call.
	/// </summary>
	void FixedUpdate () {
		if (!m_Anable)  return;

		if (m_NextStop) {
			m_Anable = false;
			m_NextStop = false;
			return;
		}

		if (m_Status == State.UpDown) {
			UpDown2 ();
		} else if (m_Status == State.Waggle) {
			Waggle2 ();
		} else if (m_Status == State.JumpOut) {
			JumpOut ();
		}else if (m_Status == State.All) {
			UpDown2 ();
			Waggle2 ();
		}
	}

	/// <summary>
	/// Uses the same leg logic as AnimWaggle's tilt, but writes world z rotation. m_StartRotation
	/// holds the current eased angle.
	/// </summary>
	private void Waggle2() {
		m_TurnElapsed += Time.deltaTime;
		if (m_TurnElapsed < m_TurnDuration) {
			m_StartRotation = Easing.EaseInOutQuad (m_TurnElapsed, m_TurnFrom, m_TurnDistance, m_TurnDuration);
		} else {
			m_StartRotation = m_TurnTo;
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
		Vector3 angles = m_Transform.eulerAngles;
		angles.z = m_StartRotation;
		m_Transform.eulerAngles = angles;
	}

	private void Waggle() {
		Vector3 angles = m_Transform.eulerAngles;
		m_StartRotation += m_Sign * m_RotationDelta;
		angles.z = m_StartRotation;

		if (m_Sign > 0) {
			if (m_StartRotation >= m_RotationMax) {
				m_Sign = -1;
			}
		} else {
			if (m_StartRotation <= m_RotationMin) {
				m_Sign = 1;
			}
		}

		m_Transform.eulerAngles = angles;
	}

	private void UpDown2() {
		m_UpDownElapsed += Time.deltaTime;
		if (m_UpDownElapsed < m_UpDownDuration) {
			M_DeltaDistanceFromBalance = m_UpDownEaseFun(m_UpDownElapsed, m_UpDownFrom, m_UpDownDistance, m_UpDownDuration);
		} else {
			// Trace with the defaults: the first leg runs 1 to -1 over 1s with EaseOutQuad. Here
			// it switches to 0.625s and EaseInOutQuad for -1 back to 1, and after that leg
			// m_NextStop ends the bob at max.
			m_UpDownElapsed -= m_UpDownDuration;
			if (!m_FirstBottom) {
				m_FirstBottom = true;
				m_UpDownDuration = m_UpDuration;
				m_UpDownEaseFun = Easing.EaseInOutQuad;
			} else {
				m_NextStop = true;
			}
			// Takes the finished leg's end value before from and to are swapped.
			M_DeltaDistanceFromBalance = m_UpDownTo;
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
		
		Vector3 pos = m_Transform.position;
		// Offset from the y captured in Start; x and z are left as they are.
		pos.y = m_StartPosition.y + M_DeltaDistanceFromBalance;
		m_Transform.position = pos;
	}
	
	private void UpDown () {
		float t = Time.deltaTime / m_TurnDuration;
		float v_d = m_FallDownVelocity * t;
		M_DeltaDistanceFromBalance += v_d;
		float f = m_BuoyancyRatio * -M_DeltaDistanceFromBalance;
		float a = f;
		m_FallDownVelocity += a * t;
		
		Vector3 pos = m_Transform.position;
		
		if (!m_FirstBottom) {
			if (m_FallDownVelocity >= 0) {
				m_FirstBottom = true;
				StartWaggle (m_ContactPosition);
			}
		}
		
		pos.y = m_StartPosition.y + M_DeltaDistanceFromBalance;
		m_Transform.position = pos;
	}

	public void JumpOut() {
		m_UpDownElapsed += Time.deltaTime;
		if (m_UpDownElapsed < m_UpDownDuration) {
			M_DeltaDistanceFromBalance = m_UpDownEaseFun(m_UpDownElapsed, m_UpDownFrom, m_UpDownDistance, m_UpDownDuration);
		} else {
			// Hop trace: the first leg runs 0 to 0.4 over 0.583s, easing out, and the second runs
			// 0.4 to 0 over 0.417s. When the second ends, updates stop and the child AnimWaggle is
			// enabled again.
			M_DeltaDistanceFromBalance = m_UpDownTo;
			m_UpDownElapsed -= m_UpDownDuration;
			if (!m_FirstBottom) {
				m_FirstBottom = true;
				m_UpDownDuration = m_JumpOutDownDuration;
				m_UpDownEaseFun = Easing.EaseInOutQuad;
			} else {
				m_Anable = false;
				GetComponentInChildren<AnimWaggle>().enabled = true;
			}
			if (m_UpDownSign < 0) {
				m_UpDownTo = 0.4f;
				m_UpDownFrom = 0f;
				m_UpDownDistance = m_UpDownTo - m_UpDownFrom;
			} else {
				m_UpDownTo = 0f;
				m_UpDownFrom = 0.4f;
				m_UpDownDistance = m_UpDownTo - m_UpDownFrom;
			}
			m_UpDownSign *= -1;
		}

		Vector3 pos = m_Transform.position;
		pos.y = m_StartPosition.y + M_DeltaDistanceFromBalance;
		m_Transform.position = pos;
	}

	public void StartJumpOut() {
		m_Anable = true;
		// Status is replaced, not combined, so any bob or tilt stops. The child AnimWaggle is
		// disabled below, so its Update doesn't run during the hop.
		m_Status = State.JumpOut;
		
		m_UpDownFrom = 0f;
		m_UpDownTo = 0.4f;
		m_UpDownDistance = m_UpDownTo - m_UpDownFrom;
		m_UpDownElapsed = 0f;
		m_UpDownSign = 1;
		m_UpDownDuration = m_JumpOutUpDuration;
		m_UpDownEaseFun = Easing.EaseOutQuad;
		m_FirstBottom = false;

		GetComponentInChildren<AnimWaggle>().enabled = false;
	}
	
	/// <summary>
	/// Starts the up down.
	/// </summary>
	/// <param name="force">If set to <c>true</c> restarts even while running.</param>
	public void StartUpDown(bool force = false) {
		// Without force, a call while already active is ignored.
		if(m_Anable && !force) return;
		Debug.Log ("StartUpDown:" + m_Anable);
		m_Anable = true;
		// Clears a JumpOut bit and adds UpDown. An existing Waggle bit is kept, which yields All
		// (6).
		m_Status = (m_Status & ~State.JumpOut) | State.UpDown;
		
		M_DeltaDistanceFromBalance = 0f;
		m_FirstBottom = false;
		
		// The first leg runs from max down to min, e.g. 1 to -1 by default.
		m_UpDownFrom = m_UpDownMax;
		m_UpDownTo = m_UpDownMin;
		m_UpDownDistance = m_UpDownTo - m_UpDownFrom;
		m_UpDownElapsed = 0f;
		m_UpDownSign = -1;

		m_UpDownEaseFun = Easing.EaseOutQuad;

		// contactPosition is converted to this body's local space, and the side its x falls on
		// becomes the direction for the child AnimWaggle. Local x 0.3 gives 1; exactly 0 gives 0.
		Vector3 cp = m_Transform.InverseTransformPoint (m_ContactPosition);
		int sign = cp.x > 0 ? 1 : (cp.x < 0 ? -1 : 0);
		GetComponentInChildren<AnimWaggle> ().StartUpDown (sign);
	}

	/// <summary>
	/// Starts the waggle.
	/// </summary>
	/// <param name="hitPosition">Hit position.</param>
	public void StartWaggle(Vector2 hitPosition) {
		m_Status |= State.Waggle;
		Vector3 local = m_Transform.InverseTransformPoint (hitPosition);
		m_StartRotation = 0.0f;
		// A hit right of the local origin gives sign -1, swinging from m_RotationMax to
		// m_RotationMin. A hit at x 0 picks at random: the integer range gives 1 to 99, so 49 of
		// 99 draws give 1.
		m_Sign = local.x > 0 ? -1 : (local.x < 0 ? 1 : 0);
		if (m_Sign == 0) {
			m_Sign = UnityEngine.Random.Range(1, 100) > 50 ? 1 : -1;
		}
		m_Anable = true;
		// Sound plays only when both the AudioSource and the clip are set.
		if(m_AudioSource&&m_WaggleAudio)
			m_AudioSource.PlayOneShot (m_WaggleAudio);

		if (m_Sign < 0) {
			m_TurnFrom = m_RotationMax;
			m_TurnTo = m_RotationMin;
		} else {
			m_TurnFrom = m_RotationMin;
			m_TurnTo = m_RotationMax;
		}
		m_TurnDistance = m_TurnTo - m_TurnFrom;
		// Starting at half the duration begins the swing midway in time rather than at an end.
		m_TurnElapsed = m_TurnDuration / 2f;
	}
	
	/// <summary>
	/// Stop this instance.
	/// </summary>
	public void Stop() {
		// The transform keeps its current pose, and Restore continues the same legs.
		m_Anable = false;
		StopSound ();
	}
	
	/// <summary>
	/// Restore this instance.
	/// </summary>
	public void Restore() {
		m_Anable = true;
	}

	/// <summary>
	/// Jumpable this instance.
	/// </summary>
	public bool Jumpable() {
		// Unlike AnimWaggle.Jumpable, any set bit counts, including JumpOut alone.
		return m_Status != State.None;
	}

	public void PauseSound() {
		if (m_AudioSource) {
			m_AudioSource.Pause ();
		}
	}

	public void ResumeSound() {
		if (m_AudioSource) {
			m_AudioSource.UnPause ();
		}
	}

	public void StopSound() {
		if (m_AudioSource) {
			m_AudioSource.Stop ();
		}
	}

	/// <summary>
	/// A world-space point, since it is passed to InverseTransformPoint. Set it before calling
	/// StartUpDown or StartWaggle, which read it.
	/// </summary>
	public Vector2 contactPosition {
		get {
			return m_ContactPosition;
		}set {
			m_ContactPosition = value;
		}
	}
}
