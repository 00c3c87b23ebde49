/*
 * Rideable animal that works like HeastScript and also sets PlayerController.instance.leonActive
 * while ridden. Near the tamed animal, a release mounts it once sameFrame has taken one release.
 * While mounted, the input axes drive both rigidbodies and the player is pinned to it. A second
 * release dismounts, and GetOut runs before the prompt block with sameFrame already set, so that
 * release cannot remount.
 */
using UnityEngine;

public class LeonScript : GenericAnimalScript
{
    public override void OnStart()
    {
    }

    public override void OnUpdate()
    {
        // A right mouse release deselects a selected tamed animal; the base class then stops
        // following and writes the flag to the animator.
        if (Input.GetMouseButtonUp(1) && (tamed == true && targetPlayer == true)) 
        {
            sameFrameSelect = true;
            targetPlayer = false;
            animator.SetBool("targetPlayer", targetPlayer);
            animalSit();
        }
        if (tamed == true)
        {
            #region monta
            if (mount == true)
            {
                // Velocity is the axis value times speed on each axis, so diagonal input is
                // faster; with speed 10 and both axes at 1 the magnitude is about 14.1.
                movement.x = InputManager.Horizontal() * speed;
                movement.y = InputManager.Vertical() * speed;
                rigidbody.velocity = movement;
                PlayerController.instance.rigidbody.velocity = movement;
                // The player is pinned to the mount each frame instead of moving by itself.
                PlayerController.instance.transform.position = transform.position;

                AnimationController();

                if (InputManager.XButtonRelease())
                {
                    sameFrame = true;
                    GetOut();
                }
            }
            #endregion

            #region evento montar
            if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3 && mount == false && tamed == true)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona E para montar al Leon Lanudo";
                disabledInstructions = false;
                if (InputManager.XButtonRelease())
                {
                    // A release with sameFrame set only clears it. Start sets it, as do
                    // dismounting and another animal being taken or selected, so the first release
                    // in range after those does not mount.
                    if (sameFrame)
                    {
                        sameFrame = false;
                    }
                    else
                    {
                        // Tells the player this animal is being ridden; GetOut clears it first.
                        PlayerController.instance.leonActive = true;
                        tag = "mounted";
                        globalFunctions.UpdateSpeed(this);
                        mount = true;
                        animator.SetBool("mount", true);
                        PlayerController.instance.SetAction(Actions.PlayerAction.DISACTIVE);
                        PlayerController.instance.transform.position = transform.position;
                    }
                }
            }
            else
            {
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

    void GetOut()
    {
        // Clears leonActive; the rest matches HeastScript.GetOut.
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
