/*
 * Counts up to m_Delay, then fires the Animator's "Start" trigger. It stops counting until DoEvent
 * rearms it.
 */
using UnityEngine;

public class Fish: MonoBehaviour {
	[SerializeField] private float m_Elapsed;
	[SerializeField] private float m_JumpForce = 10.0f;
	[SerializeField] private float m_Delay = 3;
	private Rigidbody2D m_Rigidbody;
	private Transform m_Transform;
	private SpriteRenderer m_SpriteRenderer;
	private bool m_Jumped;
	private bool m_isInWater = true;
	private bool m_FallDown;

	void Start () {
		m_Transform = GetComponent<Transform> ();
	}

	void Update () {
		if (!m_Jumped) {
			m_Elapsed += Time.deltaTime;
			if (m_Elapsed >= m_Delay) {
				Jump ();
			}
		}
	}

	private void DoEvent(int type) {
		// Type 3 zeros the timer, so the next jump waits the full m_Delay; any other type plays
		// the fish sound and a splash.
		if (type == 3) {
			m_Jumped = false;
			m_Elapsed = 0.0f;
		} else {
			UnitySingleton<GameSound>.Instance.PlayFish ();
			ShowSplash ();
		}
	}

	public void Jump () {
		m_Jumped = true;
		GetComponent<Animator> ().SetTrigger("Start");
	}

	private void ShowSplash() {
		Vector3 pos = m_Transform.position;
		// The splash keeps the fish's x but sits at the water level.
		pos.y = UnitySingleton<WorldEffect>.Instance.WaterLevel;
		UnitySingleton<WorldEffect>.Instance.PlaySplash (pos);
	}

	public float elapsed {
		get { return m_Elapsed; }
		set {m_Elapsed = value;}
	}
}
