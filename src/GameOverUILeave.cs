/*
 * When the animator leaves this state, reads the SceneType integer set by GameOverUIController and
 * shows the matching screen. Main also restarts the game, and Start also sends the game home.
 * Unknown values do nothing.
 */
using UnityEngine;

public class GameOverUILeave : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int sceneType = animator.GetInteger("SceneType");

        switch (sceneType)
        {
            case (int)UIDirector.SceneType.Main:
                UIDirector.Instance.ShowMain();
                GameController.Instance.GameRestart();
                break;
            case (int)UIDirector.SceneType.Shop:
                UIDirector.Instance.ShowShop();
                break;
            case (int)UIDirector.SceneType.Start:
                UIDirector.Instance.ShowStart();
                GameController.Instance.GameHome();
                break;
            case (int)UIDirector.SceneType.Charactor:
                UIDirector.Instance.ShowCharactor();
                break;
            default:
                break;
        }
    }
}
