/*
 * Plays a gift box's appear animation and raises OpenBoxComplete or AllComplete when
 * DoAnimationEvent receives the matching string.
 */
using UnityEngine;

public class GiftBox : MonoBehaviour {
	Animator m_Animator;
	GameObject m_GameObject;
	
	public event System.EventHandler OpenBoxComplete;
	public event System.EventHandler AllComplete;

	void DoAnimationEvent(string type)
	{
		if(type == "OpenBoxComplete")
		{
			if(OpenBoxComplete != null)
			{
				OpenBoxComplete(this, System.EventArgs.Empty);
			}
		}else if(type == "AllComplete")
		{
			if(AllComplete != null)
			{
				AllComplete(this, System.EventArgs.Empty);
			}
		}
	}

	public void StartOpenBox()
	{
		if(m_GameObject == null)
		{
			m_GameObject = gameObject;
			m_Animator = GetComponent<Animator>();
		}

		m_GameObject.SetActive (true);
		m_Animator.Play("appear", -1, 0);
	}

	/// <summary>
	/// Jumps the appear state to normalized time 0.58; StartOpenBox must run first so that
	/// m_Animator is set.
	/// </summary>
	public void FastForward()
	{
		m_Animator.Play("appear", -1, 0.58f);
	}
}
