/*
 * Ghurthelier mount, with the same tame, mount and steer flow as the crocodile. Mounting tags it
 * "armadillo" rather than "mounted", and GetOut has no terrain check, so releasing X while mounted
 * always dismounts. As in the other mounts, sameFrame stops the dismounting release from
 * remounting in the proximity block later in the same call.
 */
using UnityEngine;

public class Ghurthelier : GenericAnimalScript
{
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
					// Marks the release as used before dismounting, so the proximity check below,
					// which now sees mount false, returns instead of remounting.
					sameFrame = true;
					GetOut();
				}
			}

			if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3f && !mount && tamed)
			{
				GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
				GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona E para montar al Ghurthelier";
				disabledInstructions = false;
				if (InputManager.XButtonRelease())
				{
					if (sameFrame)
					{
						sameFrame = false;
						return;
					}
					// The tag becomes "armadillo" while mounted, and GetOut sets it back to
					// "Untagged".
					tag = "armadillo";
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

	/// <summary>
	/// Always dismounts: restores the tag, returns the player to walking and stops the body.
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
