/*
 * Drifts left by m_Speed world units per second, independent of frame rate; the speed property
 * lets other code change it.
 */
using UnityEngine;

public class Cloud: MonoBehaviour {
	[SerializeField] private float m_Speed = 5;
	private Transform m_Transform;
	// Use this for initialization
	void Start () {
		m_Transform = GetComponent<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 position = m_Transform.position;
		position.x -= m_Speed * Time.deltaTime;
		m_Transform.position = position;
	}

	public float speed {
		get { return m_Speed; }
		set {m_Speed = value;}
	}
}
