/*
 * Runs a boardable boat. When the player comes within 2.2 units and presses the Y button, the boat
 * saves the player's position, disables the player, raises ThormentEvents.OnBoat and moves the
 * player onto the boat. While the player is aboard, FixedUpdate turns the input axes into the
 * rigidbody velocity, keeps the player's transform on the boat and hides the quick-access
 * inventory. Leaving works only while the boat touches an object tagged "Wrasp". The boat is then
 * destroyed and given back as one boatType item, and the player is pushed toward the contact
 * point. Freez stops all of this for a set time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoatScript : MonoBehaviour
{
    /// <summary>
    /// Start sets this only if it is still null, so with several boats it keeps pointing at the
    /// first one to start.
    /// </summary>
    public static BoatScript instance;
    Animator animator;
    /// <summary>
    /// The new modifier hides the inherited Component.rigidbody member, so this field is the one
    /// Start fills.
    /// </summary>
    new Rigidbody2D rigidbody;
    public string boatType;
    /// <summary>
    /// Multiplies each input axis. At the default of 0 the boat gets zero velocity and cannot move.
    /// </summary>
    [Range (0, 20)] public int speed = 0;
    Vector2 movement;
    Vector2 lastMovement;
    public bool isPlayerOn = false;

    /// <summary>
    /// When set, FixedUpdate takes the x velocity from the vertical axis and the y velocity from
    /// the horizontal axis.
    /// </summary>
    [HideInInspector] public bool invertir = false;

    /// <summary>
    /// Lets the out-of-range branch hide the instruction panel once, instead of on every physics
    /// step.
    /// </summary>
    bool disabledInstructions;
    Transform waterTransform;
   
    /// <summary>
    /// Set from the last contact point in OnCollisionStay2D. GetOutOfBoat uses it as the direction
    /// to push the player out.
    /// </summary>
    Vector2 wraspTarget;
    bool wraspCollision;

    /// <summary>
    /// Set by Freez and cleared by stopCo. While it is true, FixedUpdate skips all boarding,
    /// steering and leaving logic.
    /// </summary>
    private bool stop;

    GameObject speedUpInst;
    GameObject speedDownInst;

    /// <summary>
    /// Counts time spent moving. It goes back to 0 as soon as movement is zero.
    /// </summary>
    float cont = 0;
    float cont2 = 0;
    bool effectsDeletionPending = false;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        isPlayerOn = false;
        waterTransform = GameObject.FindWithTag("Water").transform;
        rigidbody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        // Start needs a PlayerController instance and an object tagged "Water". The boat's
        // collider then ignores both, so it can overlap the player and the water.
        Physics2D.IgnoreCollision(PlayerController.instance.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        Physics2D.IgnoreCollision(waterTransform.GetComponent<Collider2D>(), GetComponent<Collider2D>());

    }

    void FixedUpdate()
    {
        animator.SetBool("playerOn", isPlayerOn);

        // Any nonzero component counts as moving. Inside FixedUpdate, Time.deltaTime returns the
        // fixed timestep.
        if (movement.x < 0 || movement.x > 0 || movement.y < 0 || movement.y > 0)
        {
            cont += Time.deltaTime;
        }

        // effectsDeletionPending is always false here, so any stop of movement resets cont and
        // removes the speed effects at once.
        if(movement.x == 0 && movement.y == 0 && effectsDeletionPending == false)
        {
            cont = 0;
            Destroy(speedUpInst);
            Destroy(speedDownInst);
            effectsDeletionPending = false;          
        }

        if (stop == false)
        {
            if (isPlayerOn == true)
            {
                // Steering happens only while the player is within 1 unit. Otherwise the player is
                // first put back on the boat.
                if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 1)
                {
                    QuickAccessInv.instance.gameObject.SetActive(false);
                    if (invertir == true)
                    {
                        // Example: speed 5, Horizontal 1, Vertical 0 with invertir set gives
                        // movement (0, 5). Without invertir it gives (5, 0).
                        movement.x = InputManager.Vertical() * speed;
                        movement.y = InputManager.Horizontal() * speed;
                    }
                    else
                    {
                        movement.x = InputManager.Horizontal() * speed;
                        movement.y = InputManager.Vertical() * speed;
                    }
                    Debug.Log("x:" + movement.x + " y:" + movement.y);
                    // Velocity is overwritten on every step, so axis values of 0 stop the boat on
                    // the next step.
                    rigidbody.velocity = movement;
                    AnimationController();
                }
                else
                {
                    PlayerController.instance.transform.position = transform.position;
                }

                PlayerController.instance.transform.position = transform.position;

                // Y asks to leave. GetOutOfBoat does nothing unless the boat is touching a Wrasp.
                if (InputManager.YButton() == true)
                {
                    GetOutOfBoat();
                }

            }

            if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 2.2 && isPlayerOn == false)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona Q para ingresar al bote";
                disabledInstructions = false;
                if (InputManager.YButton() == true)
                {
                    isPlayerOn = true;
                    // The position is saved before the player is moved, so it holds where the
                    // player stood. GetOutOfBoat resets it to zero.
                    PlayerController.instance.playerPosBeforeBoat = PlayerController.instance.transform.position;
                    PlayerController.instance.SetAction(Actions.PlayerAction.DISACTIVE);
                    ThormentEvents.OnBoat.Invoke(PlayerController.instance.transform.position, SceneManager.GetActiveScene().name);
                    PlayerController.instance.transform.position = transform.position;
                    // Ends this step right after boarding, so none of the remaining checks run on
                    // the same press.
                    return;
                }
            }
            else if (disabledInstructions==false)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                disabledInstructions = true;
            }

        }
    }

    void GetOutOfBoat()
    {
        // Destroy takes effect at the end of the frame, so the lines after it still run on this
        // boat.
        if (wraspCollision == true)
        {
            Destroy(gameObject);
            PlayerController.instance.SetAction(Actions.PlayerAction.caminar);
            GameManager.instance.AddItem(boatType, 1);
            Vector2 direction = wraspTarget - new Vector2(this.transform.position.x, this.transform.position.y);
            // Example: boat at (0, 0), contact at (2, 0). The direction normalizes to (1, 0), so
            // the player moves 3 units along +x.
            PlayerController.instance.transform.position += (Vector3)direction.normalized*3f;
            PlayerController.instance.SetAction(Actions.PlayerAction.caminar);
            PlayerController.instance.playerPosBeforeBoat = Vector3.zero;
           QuickAccessInv.instance.gameObject.SetActive(true);
            ThormentEvents.OutTheBoat.Invoke();
        }
    }

    void AnimationController()
    {
        // When idle, the animator gets the last nonzero movement, so the boat keeps facing its
        // last heading.
        if (movement.x == 0 && movement.y == 0)
        {
            animator.SetBool("navegando", false);
            animator.SetFloat("lastMoveX", lastMovement.x);
            animator.SetFloat("lastMoveY", lastMovement.y);
        }
        else
        {
            animator.SetBool("navegando", true);
            animator.SetFloat("moveX", movement.x);
            animator.SetFloat("moveY", movement.y);
            // While sailing, the player's walk animation is turned off and the player faces the
            // same way as the boat.
            PlayerController.instance.GetComponent<Animator>().SetBool("movement", false);
            PlayerController.instance.GetComponent<Animator>().SetFloat("lastMoveX", movement.x);
            PlayerController.instance.GetComponent<Animator>().SetFloat("lastMoveY", movement.y);
            lastMovement = movement;
        }
    }
   /// <summary>
   /// Only objects tagged "Wrasp" set the flag that allows leaving the boat.
   /// </summary>
   public void  OnCollisionEnter2D(Collision2D collision ) {
        if (collision.gameObject.tag == "Wrasp") {
            wraspCollision = true;
        }
    }
    public void OnCollisionStay2D(Collision2D collision)
    {
        // Runs for every collision that stays, whatever its tag, and keeps the last contact point
        // in the array.
        wraspTarget = collision.GetContact(collision.contactCount - 1).point;
    }
    public void OnCollisionExit2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Wrasp")
        {
            wraspCollision = false;
        }
    }

    /// <summary>
    /// A static body ignores velocity, so the boat holds still. Each call starts its own timer, and
    /// the earliest one to end restores movement.
    /// </summary>
    public void Freez(float time)
    {
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        stop = true;
        StartCoroutine(stopCo(time));
    }

    IEnumerator stopCo(float time)
    {
        // WaitForSeconds uses scaled time, so the freeze lasts longer when timeScale is below 1.
        yield return new WaitForSeconds(time);
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        stop = false;
    }

    /// <summary>
    /// Clears the speed effects 0.8 s later, only if effectsDeletionPending is set.
    /// </summary>
    IEnumerator DeleteEffects()
    {
        yield return new WaitForSeconds(0.8f);
        if (effectsDeletionPending == true)
        {
            cont = 0;
            Destroy(speedUpInst);
            Destroy(speedDownInst);
            effectsDeletionPending = false;
        }

    }
}
