/*
 * Starts PlayerTurn spinning at m_TurnSpeed when this animator state is entered and stops it when
 * the state is left.
 */
using UnityEngine;

public class PlayerStateTurn : StateMachineBehaviour {
	private PlayerTurn m_PlayerTurn;
	[SerializeField]
	private float m_TurnSpeed = 10f;

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		m_PlayerTurn = animator.GetComponent<PlayerTurn> ();
		m_PlayerTurn.Play (m_TurnSpeed);
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		m_PlayerTurn.Stop ();
	}
}
