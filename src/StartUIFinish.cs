/*
 * Asks the Director to replace the scene with "Main", passing true, as soon as this state is
 * entered. Leaving the state does nothing.
 */
using UnityEngine;

public class StartUIFinish : StateMachineBehaviour {

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Director.Instance.ReplaceScene("Main", true);
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
