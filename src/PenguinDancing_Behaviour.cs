/*
 * Animator state behaviour whose only effect is clearing the wait bool when the state is left; the
 * other callbacks are empty overrides.
 */
using UnityEngine;

public class PenguinDancing_Behaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        // Penguin_Script only patrols while wait is false, so this lets it move again.
        animator.SetBool("wait", false);
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){ 
    }
}
