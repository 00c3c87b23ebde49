/*
 * When the animator enters this state, the animated object is destroyed after one length of that
 * state.
 */
using UnityEngine;

public class DestroyAfterPlay : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.gameObject, stateInfo.length);
    }
}
