/*
 * Animator state behaviour linking the swallow animation to Penguin_Script: entering sets eaten,
 * and the state clears isSwallowing once eaten is reset.
 */
using UnityEngine;

public class SwallowingBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        Penguin_Script.instance.eaten = true;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(!Penguin_Script.instance.eaten){animator.SetBool("isSwallowing", false);}
    }
}
