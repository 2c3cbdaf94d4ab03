/*
 * Delays a fire effect. Start turns off the Animator and hides the first child, and once m_Delay
 * seconds pass, Update turns both on and disables itself. Reset rewinds it, but re-enabling is
 * left to the caller.
 */
using UnityEngine;

public class Fire : MonoBehaviour {

	[SerializeField]
	private float m_Delay = 0f;
	[SerializeField]
	private float m_Elapsed = 0f;
	private Animator m_Animator;
	private bool m_First = true;
	
	// Use this for initialization
	void Start () {
		m_Animator = GetComponent<Animator> ();
		m_Animator.enabled = false;
		transform.GetChild (0).gameObject.SetActive (false);

	}
	
	// Update is called once per frame
	void Update () {
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= m_Delay) {
			m_Animator.enabled = true;
			enabled = false;
			transform.GetChild (0).gameObject.SetActive (true);
		}
	}
	
	public void Reset () {
		m_Animator.enabled = false;
		transform.GetChild (0).gameObject.SetActive (false);
		m_Elapsed = 0;
	}
}
