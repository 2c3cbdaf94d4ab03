/*
 * When the animator leaves this state, fires the complete event on the animator's
 * AnimationEventSystem, if it has one.
 */
using UnityEngine;

public class AnimationComplete : StateMachineBehaviour {

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AnimationEventSystem animEvent = animator.GetComponent<AnimationEventSystem>();
        if (animEvent)
        {
            animEvent.TriggerCompleteEvent();
        }
    }
}
