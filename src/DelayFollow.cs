/*
 * Moves this object each late frame by a fraction of the target's movement, so it trails the
 * target; Reset shifts it by an offset and takes the target's current position as the new
 * baseline.
 */
using UnityEngine;

public class DelayFollow : MonoBehaviour
{
	public Transform target;
	public float delay = 0.5f;

	private Vector3 m_LastTargetPosition;
	private Transform m_MyTransform;

	void Start ()
	{
		m_MyTransform = GetComponent<Transform> ();
		m_LastTargetPosition = target.position;
	}

	void LateUpdate ()
	{
		Vector3 pos = m_MyTransform.position;

		// With delay 0.5, a target step of 2 units moves this object 1 unit.
		pos += (target.position - m_LastTargetPosition) * delay;

		m_MyTransform.position = pos;
		m_LastTargetPosition = target.position;
	}

	public void Reset (Vector3 offset)
	{
		Vector3 pos = m_MyTransform.position;
		m_MyTransform.position = pos + offset;
		m_LastTargetPosition = target.position;
	}
}
