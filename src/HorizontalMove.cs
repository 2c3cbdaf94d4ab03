using UnityEngine;

public class HorizontalMove : MonoBehaviour {

	[SerializeField]
	private bool m_DestroyOnStop;
	[SerializeField]
	private float m_Speed = 1f;
	[SerializeField]
	private float m_Width = 0;
	private float m_HalfWidth = 0;
	[SerializeField]
	private int m_Loop = -1;

	private Transform m_Transform;
	
	// Use this for initialization
	void Start () {
		m_Transform = GetComponent<Transform> ();
		if (m_Width == 0) {
			m_Width = ClacWidth ();
		}
		m_HalfWidth = m_Width / 2;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = m_Transform.position;
		pos.x += m_Speed * Time.deltaTime;
		if (IsOutCamera (pos)) {
			if (m_Loop < 0 || (--m_Loop > 0)) {
				if (m_Speed < 0) {
					pos.x = Camera.main.ViewportToWorldPoint (new Vector3 (1, 0, 0)).x + m_HalfWidth;
				} else {
					pos.x = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0, 0)).x - m_HalfWidth;
				}
			} else {
				enabled = false;
				if(m_DestroyOnStop) Destroy(gameObject);
			}
		}
		m_Transform.position = pos;
	}

	private float ClacWidth() {
		SpriteRenderer spr = GetComponent<SpriteRenderer> ();
		if (spr == null) {
			spr = GetComponentInChildren<SpriteRenderer>();
		}
		return spr.sprite.bounds.size.x;
	}

	/// <summary>
	/// Determines whether this instance is out camera the specified pos.
	/// </summary>
	/// <returns><c>true</c> if this instance is out camera the specified pos; otherwise, <c>false</c>.</returns>
	/// <param name="pos">Position.</param>
	private bool IsOutCamera(Vector3 pos) {
		if (m_Speed > 0) {
			pos.x -= m_HalfWidth;
			return Camera.main.WorldToViewportPoint (pos).x > 1;
		}
		pos.x += m_HalfWidth;
		return Camera.main.WorldToViewportPoint (pos).x < 0;
	}
	
	public float halfWidth {
		get {
			return m_HalfWidth;
		}
	}
}
