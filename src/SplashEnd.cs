/*
 * Destroys the animated object once the animator leaves this state.
 */
using UnityEngine;

public class SplashEnd : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameObject.Destroy(animator.gameObject);
    }
}
