/*
 * While this animator state plays, eases the player's Adsorb x position by the animator's
 * FixPosition amount over m_MoveDuration seconds.
 */
using UnityEngine;


public class PlayerAdjustment : StateMachineBehaviour {
	[SerializeField]
	private float m_MoveDuration = 1.0f;
	private Player m_Player;
	private Adsorb m_PlayerAdsorb;
	private Vector3 m_StartAdsobPosition;

	private float m_Delta = 0;
	private float m_Elapsed = 0;
	private float m_MoveFrom = 0;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		m_Player = animator.GetComponentInParent<Player> ();
		m_PlayerAdsorb = m_Player.GetComponent<Adsorb> ();
		m_StartAdsobPosition = m_PlayerAdsorb.adsorbPosition;

		// FixPosition is the total x shift. The move runs from the Adsorb x held on entry to that
		// x plus the shift.
		float delta = animator.GetFloat ("FixPosition");

		m_MoveFrom = m_StartAdsobPosition.x;
		m_Delta = delta;


		m_Elapsed = 0;
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		m_Elapsed += Time.deltaTime;
		float currentX = 0f;
		// Uses ease-out quadratic in time, start, change, duration order. Once the duration has
		// passed, the exact end is set: starting at 2 with a delta of 3, it settles at 5.
		if (m_Elapsed < m_MoveDuration) {
			currentX = Easing.EaseOutQuad(m_Elapsed, m_MoveFrom , m_Delta,  m_MoveDuration); 
		}
		else{
			currentX = m_MoveFrom + m_Delta;
		}
		// Only x changes. y and z are written back from the copy taken on entry, every frame.
		m_StartAdsobPosition.x = currentX;	
		m_PlayerAdsorb.adsorbPosition = m_StartAdsobPosition;
	}
}
