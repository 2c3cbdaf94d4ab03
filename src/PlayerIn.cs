/*
 * When the animator leaves this state, finds the object tagged GameController and calls GameStart
 * on its GameController. If none is found, it only logs.
 */
using UnityEngine;

public class PlayerIn : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
        GameController GC = null;
        if (gameController != null)
        {
            GC = gameController.GetComponent<GameController>();
        }
        if (GC)
        {
            GC.GameStart();
        }
        else
        {
            Debuger.Log("Cannot find 'GameController' script");
        }
    }
}
