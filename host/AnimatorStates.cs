// Host-side stand-in for an Animator Controller's states (not Unity's code). The stand-in Animator holds
// parameters only: it has no states, so nothing enters a state, calls a StateMachineBehaviour or plays a clip
// that keys a script's field. An object whose controller plays one clip and then moves on by exit time to a
// second state carries this in place of that controller: it plays the first state for its clip's length, then
// plays the second, sets the bool that the second state's clip keys on a script (if any), and calls the second
// state's behaviour's OnStateEnter with the current state's info, as Unity's Animator does on entering a state.
// Its users: the bubbles on CrazyJungle's water (DestroyAfterPlay on "Reventar") and the storm's bolt
// (LightingBolt's flag on "Rayo").
using UnityEngine;

public class AnimatorStates : MonoBehaviour
{
    public string firstState, nextState;
    public float firstLength;
    public StateMachineBehaviour onEnter;
    public MonoBehaviour keyed;
    public string keyedBool;

    Animator animator;
    float elapsed;
    bool moved;

    void Start()
    {
        animator = GetComponent<Animator>();
        animator.Play(firstState);
    }

    void Update()
    {
        if (moved) return;
        elapsed += Time.deltaTime;
        if (elapsed < firstLength) return;
        moved = true;
        animator.Play(nextState);
        if (keyed != null) keyed.GetType().GetField(keyedBool).SetValue(keyed, true);
        if (onEnter != null) onEnter.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
    }
}
