/*
 * Rideable animal. When it is tamed and the player is within 3 units, a button release mounts it.
 * From then on the input axes drive both its Rigidbody2D and the player's, the player is pinned to
 * its position and the animator follows the heading. Another release calls GetOut. sameFrame makes
 * the mount prompt ignore one release, so the release that dismounts does not remount it.
 */
using UnityEngine;

public class HeastScript : GenericAnimalScript
{
    public override void OnStart()
    {
    }

    public override void OnUpdate()
    {
        if (Input.GetMouseButtonUp(1) && (tamed == true && targetPlayer == true)) {
            sameFrameSelect = true;
            targetPlayer = false;
            animator.SetBool("targetPlayer", targetPlayer);
            animalSit();
        }
        if (tamed == true) {
            #region monta
            if (mount == true) {
                // Speed is set by UpdateSpeed when mounting; for example, with speed 7.5 an axis
                // value of 1 gives a velocity of 7.5 on that axis.
                movement.x = InputManager.Horizontal() * speed;
                movement.y = InputManager.Vertical() * speed;
                rigidbody.velocity = movement;
                PlayerController.instance.rigidbody.velocity = movement;
                // The player is placed on the mount every frame rather than moving on its own; its
                // action stays DISACTIVE while riding.
                PlayerController.instance.transform.position = transform.position;

                AnimationController();

                if (InputManager.XButtonRelease()) {
                    sameFrame = true;
                    // GetOut sets mount false, so the prompt block below runs in this same frame,
                    // and sameFrame takes up the release.
                    GetOut();
                }
            }
            #endregion

            #region evento montar
            if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3 && mount == false && tamed == true) {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona E para montar al Hest";
                disabledInstructions = false;
                if (InputManager.XButtonRelease()) {
                    if (sameFrame) {
                        sameFrame = false;
                    }
                    else {
                        // The "mounted" tag goes back to "Untagged" in GetOut.
                        tag = "mounted";
                        // Speed is worked out only when mounting, so stat changes made while
                        // riding apply from the next mount.
                        globalFunctions.UpdateSpeed(this);
                        mount = true;
                        animator.SetBool("mount", true);
                        PlayerController.instance.SetAction(Actions.PlayerAction.DISACTIVE);
                        PlayerController.instance.transform.position = transform.position;
                    }
                }
            }
            else {
                if (!disabledInstructions) {
                    GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                    disabledInstructions = true;

                }
            }
            #endregion
        }
    }

    public override void animalSit()
    {
        
    }

    public override void animalStanUp()
    {
        
    }

    public override void Habilidad()
    {
        
    }

    /// <summary>
    /// Undoes mounting: restores the tag, the animator flag and the player's walking action, and
    /// zeroes this animal's velocity.
    /// </summary>
    void GetOut()
    {
        tag = "Untagged";
        mount = false;
        animator.SetBool("mount", false);
        PlayerController.instance.SetAction(Actions.PlayerAction.caminar);
        movement.x = 0;
        movement.y = 0;
        rigidbody.velocity = movement;
    }
}
