/*
 * Crocodile mount. Once tamed, the player can mount it by releasing X within 3 units, then steer
 * it with the input axes while the player's body is pinned to it. GetOut refuses to dismount while
 * the "swim" flag set by CocodriloDetector is on. sameFrame stops the X release that dismounts
 * from also remounting in the proximity check later in the same call.
 */
using UnityEngine;

public class CocodriloScript : GenericAnimalScript
{
    public override void OnStart() { }
    // Update is called once per frame
    public override void OnUpdate()
    {
        // Right-click on a tamed, following crocodile stops it following; sameFrameSelect marks
        // that this frame's click was used.
        if (Input.GetMouseButtonUp(1) && tamed && targetPlayer)
        {
            sameFrameSelect = true;
            targetPlayer = false;
            animator.SetBool("targetPlayer", targetPlayer);
            animalSit();
        }

        if (tamed)
        {
            if (mount)
            {
                movement.x = InputManager.Horizontal() * speed;
                movement.y = InputManager.Vertical() * speed;
                rigidbody.velocity = movement;
                // The player is given the same velocity and also snapped to the mount's position,
                // so both move together.
                PlayerController.instance.rigidbody.velocity = movement;
                PlayerController.instance.transform.position = transform.position;
                AnimationController();
                if (InputManager.XButtonRelease())
                {
                    sameFrame = true;
                    GetOut();
                }
            }
            // Shows the mount prompt within 3 units while dismounted; once the player walks out of
            // range it is hidden a single time, tracked by disabledInstructions.
            if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3f && !mount && tamed)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona E para montar al cocodrilo";
                disabledInstructions = false;
                if (InputManager.XButtonRelease())
                {
                    // Set by the dismount branch above in this same call; consuming it here
                    // prevents an immediate remount.
                    if (sameFrame)
                    {
                        sameFrame = false;
                        return;
                    }
                    // leonActive is set true on mounting and cleared in GetOut.
                    PlayerController.instance.leonActive = true;
                    tag = "mounted";
                    globalFunctions.UpdateSpeed(this);
                    mount = true;
                    animator.SetBool("mount", true);
                    PlayerController.instance.SetAction(Actions.PlayerAction.DISACTIVE);
                    PlayerController.instance.transform.position = transform.position;
                }
            }
            else if (!disabledInstructions)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                disabledInstructions = true;
            }
        }
    }

    public override void Habilidad() { }

    public override void animalSit() { }

    public override void animalStanUp() { }

    void GetOut()
    {
        // Dismount only happens while not swimming; otherwise the crocodile stays mounted and
        // keeps moving.
        if (!animator.GetBool("swim"))
        {
            PlayerController.instance.leonActive = false;
            tag = "Untagged";
            mount = false;
            animator.SetBool("mount", false);
            PlayerController.instance.SetAction(Actions.PlayerAction.caminar);
            movement.x = 0;
            movement.y = 0;
            rigidbody.velocity = movement;
        }
    }

    public void Swim(bool swim)
    {
        animator.SetBool("swim", swim);
    }
}
