/*
 * Spins the player through PlayerTurn for the length of a jump and stops the spin when the jump
 * state ends.
 */
using UnityEngine;

public class PlayerStateJump : StateMachineBehaviour {
    private PlayerTurn m_PlayerTurn;
	[SerializeField]
	private float m_TurnSpeed = 10f;
	
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		m_PlayerTurn = animator.GetComponent<PlayerTurn> ();
		Rigidbody2D playerRigidbody2D = animator.GetComponentInParent<Rigidbody2D> ();
		// The time a body launched upward at vy takes to return to its start height under gravity
		// g is 2·vy/|g|. For example, vy 10 with gravity −20 gives 1 second.
		float t = 2 * playerRigidbody2D.velocity.y / -Physics2D.gravity.y;

		//fall
		if (!UnitySingleton<GameController>.Instance.platform.inPlatform) {
			// Adds a fixed amount of extra spin time when the platform reports the player is not
			// on a platform.
			t += 0.134f;
		}

        Vector3 euler = m_PlayerTurn.transform.localEulerAngles;

        // The target angle is 720 when the player's z rotation is zero. Otherwise it is z+360 when
        // moving right, and z−720 when not moving right.
        m_PlayerTurn.Play (t, euler.z == 0 ? 720 : (playerRigidbody2D.velocity.x > 0) ? euler.z + 360 : euler.z - 720);
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        m_PlayerTurn.Stop();
	}
}
