/*
 * Moves an object back and forth along world x, between offsets -1 and 2 from its start, at
 * m_Speed units per second, starting in a random direction.
 */
using UnityEngine;

public class FloaterMove : MonoBehaviour {

	[SerializeField]
	private float m_Speed = 2;
	private float m_XMin = -1f;
	private float m_XMax = 2f;
	private float m_DeltaX = 0f;
	private int m_Sign = 1;

	private Transform m_Transform;
	private Vector3 m_StartPosition;
	
	void Start () {
		m_Transform = GetComponent<Transform> ();
		m_StartPosition = m_Transform.position;
		m_Sign = UnityEngine.Random.Range (1, 100) > 50 ? 1 : -1;
	}

	void Update () {
		if(GameEngine.instance.pause) return;
		// The bound is checked before stepping, so x can pass a bound by one frame's movement
		// before turning.
		if (m_DeltaX >= m_XMax || m_DeltaX <= m_XMin) {
			m_Sign *= -1;
		}
		
		m_DeltaX += m_Sign * (m_Speed * Time.deltaTime);
		
		m_Transform.position = m_StartPosition + new Vector3 (m_DeltaX, 0, 0);
	}
}
