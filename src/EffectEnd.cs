/*
 * On leaving this state, fires the object's complete event if it has an AnimationEventSystem, and
 * then destroys the animated object. The event runs first, so listeners see the object still
 * alive.
 */
using UnityEngine;

public class EffectEnd : StateMachineBehaviour {

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AnimationEventSystem animEvent = animator.GetComponent<AnimationEventSystem>();
        if (animEvent)
        {
            animEvent.TriggerCompleteEvent();
        }
        GameObject.Destroy(animator.gameObject);
    }
}
