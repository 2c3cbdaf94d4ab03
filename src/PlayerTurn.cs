/*
 * Spins its transform clockwise by a fixed number of degrees each physics step while enabled. The
 * Play overloads enable it and optionally set the speed, and Stop disables it and zeroes the local
 * z angle.
 */
using UnityEngine;

public class PlayerTurn : MonoBehaviour
{
	[SerializeField]
	private float m_TurnFixedSpeed = 1f;
	private Transform m_Transform;
	private void Start()
	{
		m_Transform = GetComponent<Transform>();
	}

	private void FixedUpdate()
	{
		Vector3 eulerAngles = m_Transform.eulerAngles;
		eulerAngles.z -= m_TurnFixedSpeed;
		m_Transform.eulerAngles = eulerAngles;
	}

	public void Play()
	{
		enabled = true;
	}

	public void Play(float fixedSpeed)
	{
		enabled = true;
		m_TurnFixedSpeed = fixedSpeed;
	}

	/// <summary>
	/// The speed makes the turn cover distance degrees over duration seconds: with a 0.02 step, 90
	/// degrees in 1 second gives 1.8 per step.
	/// </summary>
	public void Play(float duration,float distance)
	{
		enabled = true;
		m_TurnFixedSpeed = Time.fixedDeltaTime * distance / duration;
	}

	public void Stop()
	{
		enabled = false;
		Vector3 eulerAngles = m_Transform.localEulerAngles;
		eulerAngles.z = 0;
		m_Transform.localEulerAngles = eulerAngles;
	}

	public float turnFixedSpeed {
		set {
			m_TurnFixedSpeed = value;
		}
		get {
			return m_TurnFixedSpeed;
		}
	}
}
