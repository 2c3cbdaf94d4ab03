/*
 * A bird obstacle: waits delay seconds where it was spawned, then flies left at m_Speed.
 */
using UnityEngine;

public class Bird : MonoBehaviour
{
	[SerializeField]
	private float m_Delay = 2f;
	[SerializeField]
	private float m_Speed = 3f;

	private float m_Elapsed = 0f;
	private Transform m_Transform;

	void Start()
	{
		m_Transform = GetComponent<Transform>();
	}

	void Update()
	{
		if (GameEngine.instance.pause) {
			return;
		}
		if (m_Elapsed < m_Delay) {
			m_Elapsed += Time.deltaTime;
			return;
		}
		m_Transform.position += Vector3.left * (m_Speed * Time.deltaTime);
	}

	public float delay {
		get {
			return m_Delay;
		}
		set {
			m_Delay = value;
		}
	}
}
