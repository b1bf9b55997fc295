using UnityEngine;

/// <summary>
/// Simple script attached to the button panel controlling the buttons sliding in from the left when the rooms slide
/// the opposite way in the 'ChangeButton'. This script does nothing more than start fading in the buttons again when the sliding animation is
/// complete.
/// </summary>
public class EndOfMovingChangePanelIn : StateMachineBehaviour {
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // This runs when the sliding state is left by any transition, so the first button fades in
        // only once the slide has stopped.
        GUIController.Instance.ShowFirstButton();
	}
}
