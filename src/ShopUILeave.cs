using UnityEngine;

/// <summary>
/// Goes back to the previous screen through UIDirector once the animator leaves this state.
/// </summary>
public class ShopUILeave : StateMachineBehaviour {

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        UIDirector.Instance.Back();
    }
}
