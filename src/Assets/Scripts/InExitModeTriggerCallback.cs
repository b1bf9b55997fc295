/*
 * Animator state behaviour that tells GUIController a state was left, so a deferred panel close
 * can go on.
 */
using UnityEngine;

public class InExitModeTriggerCallback : StateMachineBehaviour
{


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GUIController.Instance.CallbackAfterClosingButton();        
    }
}
