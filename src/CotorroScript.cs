/*
 * Parrot that wanders and gives a mineral when fed. It walks toward random points up to 5 units
 * away on each axis, pausing when it arrives or collides, and stands still while the player is
 * within 3 units holding Semillas. Within 3 units a prompt is shown, and releasing X while the
 * active quick-access item equals item calls getMineral with the minerales and probabilidades
 * tables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CotorroScript : MonoBehaviour
{

    [HideInInspector]
    public GlobalFunctions globalFunctions = new GlobalFunctions();
    [Header("Animal")]
    public Animator animator;
    public float speed;
    public Item Semillas;
    /// <summary>
    /// True from any collision enter until the next collision exit, whatever the other object is.
    /// </summary>
    private bool colision;
    /// <summary>
    /// minerales and probabilidades are parallel six-entry arrays passed together to getMineral.
    /// </summary>
    public Item[] minerales = new Item[6];
    public int[] probabilidades = new int[6];
    [HideInInspector]
    public Vector2 target;
    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public Animator playerAnimator;
    [HideInInspector]
    public Rigidbody2D playerRigidBody;
    [HideInInspector]
    public new Rigidbody2D rigidbody;
    [HideInInspector]
    public Vector2 movement;
    [HideInInspector]
    public Vector2 lastMovement;
    [HideInInspector]
    public bool disabledInstructions;
    public Item item;
    /// <summary>
    /// Handle of the running pause timer, kept so Patrol can stop it.
    /// </summary>
    private Coroutine espera;


    void Start()
    {
        // The first target is a random point in a 10 by 10 box centred on the starting position.
        target.x = (Random.Range(transform.position.x - 5, transform.position.x + 5));
        target.y = (Random.Range(transform.position.y - 5, transform.position.y + 5));
        player = GameObject.FindWithTag("Player");
        rigidbody = GetComponent<Rigidbody2D>();
        playerRigidBody = player.GetComponent<Rigidbody2D>();
        playerAnimator = player.GetComponent<Animator>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Movimiento();
        Habilidad();

    }

    public void Habilidad()
    {

        if (Vector2.Distance(transform.position, player.transform.position) < 3f)
        {
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "El cotorro parece hambriento";
            disabledInstructions = false;
            if (InputManager.XButtonRelease() && QuickAccessInv.instance.activeItem == item)
            {
                globalFunctions.getMineral(item, minerales, probabilidades);
            }
        }
        else if (!disabledInstructions)
        {
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
            disabledInstructions = true;
        }
        
    }

    public void Movimiento()
    {
        // When the player is near holding seeds, wait is cleared and Patrol is skipped, so the
        // parrot stands still without starting a pause timer.
        if (Vector2.Distance(transform.position, player.transform.position) < 3f && QuickAccessInv.instance.activeItem == Semillas)
        {
            animator.SetBool("wait", false);
        }
        else
        {
            // Patrol is skipped while the game is paused with timeScale 0.
            if (Time.timeScale != 0)
                Patrol(animator);
        }
    }

    /// <summary>
    /// After waitTime seconds, clears wait and picks a new target within 5 units of the current
    /// position on each axis.
    /// </summary>
    IEnumerator MyCoroutine(int waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        animator.SetBool("wait", false);
        target.x = (Random.Range(transform.position.x - 5, transform.position.x + 5));
        target.y = (Random.Range(transform.position.y - 5, transform.position.y + 5));
    }
    private void Patrol(Animator animator)
    {
        if (!animator.GetBool("wait"))
        {
            int interval;
            // After a collision the pause is 0 seconds, so a new target is chosen right away;
            // after a normal arrival the pause is 3 seconds.
            if (colision)
            {
                interval = 0;
            }
            else
            {
                interval = 3;
            }

            // Stops the timer that was started, so a stale one cannot cut a later pause short.
            if (espera != null) StopCoroutine(espera);

            // The facing comes from the signed angle to the target. For example, lookDir (0,-1)
            // gives 90 times -1 = -90, so ViewDown; lookDir (1,0.5) gives about 26.6, so
            // ViewRight.
            Vector2 lookDir = (target - rigidbody.position);
            float sign = lookDir.y >= 0 ? 1 : -1;
            float angle = Vector2.Angle(Vector2.right, lookDir) * sign;

            if (angle > -135 && angle < -45)
            {
                globalFunctions.ViewDown(animator);
            }
            else if ((angle > 0 && angle < 45) || (angle > -45 && angle < 0))
            {
                globalFunctions.ViewRight(animator);
            }
            else if (angle > 45 && angle < 135)
            {
                globalFunctions.ViewUp(animator);
            }
            else
            {
                globalFunctions.ViewLeft(animator);
            }

            // Moves the transform directly at speed units per second; animator.transform is the
            // parrot's own, because animator comes from GetComponent.
            animator.transform.position = (Vector2.MoveTowards(animator.transform.position, target, speed * Time.deltaTime));

            // Arriving within 0.2 units, or touching anything, stops the body, sets wait and
            // starts the timer that picks the next target.
            if (Vector2.Distance(animator.transform.position, target) < 0.2f || colision)
            {
                movement.x = 0;
                movement.y = 0;
                rigidbody.velocity = movement;
                animator.SetBool("wait", true);
                espera = StartCoroutine(MyCoroutine(interval));
            }
        }
    }
    /// <summary>
    /// While moving, it writes moveX/moveY and copies the direction into the player's lastMove
    /// floats. When still, it writes the last non-zero direction so the idle pose keeps facing the
    /// same way.
    /// </summary>
    public void AnimationController()
    {
        if (movement.x == 0 && movement.y == 0)
        {
            animator.SetFloat("lastMoveX", lastMovement.x);
            animator.SetFloat("lastMoveY", lastMovement.y);
            animator.SetBool("mountMovement", false);
        }
        else
        {
            animator.SetFloat("moveX", movement.x);
            animator.SetFloat("moveY", movement.y);
            playerAnimator.SetFloat("lastMoveX", movement.x);
            playerAnimator.SetFloat("lastMoveY", movement.y);

            animator.SetBool("mountMovement", true);

            lastMovement = movement;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        colision = true;
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        colision = false;
    }
}
