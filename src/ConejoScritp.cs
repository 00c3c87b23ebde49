/*
 * Volcanic rabbit mount, with the same tame, mount and steer flow as the crocodile. The difference
 * is that GetOut refuses to dismount while inLava, set by ConejoDetector, is true. Mounting sets
 * the tag to "mounted" and does not change PlayerController.leonActive.
 */
using UnityEngine;

public class ConejoScritp : GenericAnimalScript

{
    /// <summary>
    /// Written by ConejoDetector on "Lava" collision enter and exit; it blocks dismounting while
    /// set.
    /// </summary>
    public bool inLava;
    public override void OnStart() { }
    // Update is called once per frame
    public override void OnUpdate()
    {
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
                PlayerController.instance.rigidbody.velocity = movement;
                PlayerController.instance.transform.position = transform.position;
                AnimationController();
                if (InputManager.XButtonRelease())
                {
                    // Marks this frame's X release as used, so the proximity block below cannot
                    // remount on the same release.
                    sameFrame = true;
                    GetOut();
                }
            }
            if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3f && !mount && tamed)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona E para montar al Conejo Volcanico";
                disabledInstructions = false;
                if (InputManager.XButtonRelease())
                {
                    // Skips remounting on the same release that just dismounted and clears the
                    // flag for the next press.
                    if (sameFrame)
                    {
                        sameFrame = false;
                        return;
                    }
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

    public override void animalSit() { }

    public override void animalStanUp() { }

    public override void Habilidad() { }

    /// <summary>
    /// Dismounting does nothing while the rabbit is touching lava, so the player is never left
    /// standing on it.
    /// </summary>
    void GetOut()
    {
        if (!inLava)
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
}
