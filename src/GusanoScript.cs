/*
 * Tamed animal that hunts objects tagged "Planta Atrapadora". A trigger contact while no meal
 * timer runs sets plantTarget and stores the plant's position in target. Habilidad then turns it
 * toward the plant and walks it there each frame, and colliding with the plant destroys it and
 * starts the eat animation. plantTarget also stops the base class from following the player until
 * the plant is eaten, and about half a second after the meal eat clears and a new plant can be
 * taken.
 */
using UnityEngine;

public class GusanoScript : GenericAnimalScript
{
    /// <summary>
    /// timer runs from a meal until time passes 0.5 seconds; no new plant is taken while it runs.
    /// </summary>
    bool timer = false;
    float time = 0;
    public override void OnStart() {
        eat = false;
    }

    public override void OnUpdate()
    {
        if (Input.GetMouseButtonUp(1) && (tamed == true && targetPlayer == true)) {
            sameFrameSelect = true;
            targetPlayer = false;
            animator.SetBool("targetPlayer", targetPlayer);
            animalSit();
        }
        if (timer)
            time += Time.deltaTime;
        // Resets on the first frame where the summed time exceeds 0.5, which at 60 fps is around
        // the 31st frame.
        if (time > 0.5) {
            time = 0;
            timer = false;
            eat = false;
        }
        // Written every frame, so the animator follows eat once the timer clears it.
        animator.SetBool("eat", eat);
    }

    public override void Habilidad() {
        if (plantTarget == true && tamed) {
            // Same angle bands as Patrol, aimed at the stored plant position.
            Vector2 direccion = target - rigidbody.position;
            float signo = (direccion.y >= 0) ? 1 : -1;//determina si esta arriba o abajo del inicio
            float angulo = (Vector2.Angle(Vector2.right, direccion)) * signo;//devuele en que diiereccion mira

            if ((angulo > -135 && angulo < -45)) {
                globalFunctions.ViewDown(animator);
            }
            else if ((angulo > 0 && angulo < 45) || (angulo > -45 && angulo < 0)) {
                globalFunctions.ViewRight(animator);
            }
            else if (angulo > 45 && angulo < 135) {
                globalFunctions.ViewUp(animator);
            }
            else {
                globalFunctions.ViewLeft(animator);
            }

            animator.transform.position = Vector2.MoveTowards(animator.transform.position, target, speed * Time.deltaTime);
        }
    }

    public override void animalSit()
    {

    }

    public override void animalStanUp()
    {

    }

    private void OnTriggerStay2D(Collider2D collision) {
        if (collision.gameObject.tag == "Planta Atrapadora" && plantTarget == false && tamed == true && !timer) {
            plantTarget = true;
            target = collision.gameObject.transform.position;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        colision = true;
        // Only a plant collision during a chase counts as a meal; any other contact just sets
        // colision.
        if (tamed == true && collision.gameObject.tag == "Planta Atrapadora" && plantTarget == true) {
            eat = true;
            animator.SetBool("eat", true);
            Destroy(collision.gameObject);
            plantTarget = false;
            timer = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision) {
        colision = false;
    }
}
