/*
 * When the animator leaves this state, activates the GiftPanel's gift box, so the box appears only
 * after this animation.
 */
using UnityEngine;

public class GiftPanelAppear : StateMachineBehaviour {

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	    GiftPanel gp = animator.GetComponent<GiftPanel>();
	    gp.giftBox.SetActive(true);
	}
}
