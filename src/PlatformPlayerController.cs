/*
 * Player controller for the platform level. Update reads jump input and drives the animator,
 * FixedUpdate applies movement and jumps, and the collision callbacks maintain isGrounded. The
 * realentizado flag, which IceEagleAI, IceEagleAttack1 and PlatformItem set and clear, scales down
 * movement and jumping while it is true. The player dies at zero energy in PlatformPlayerStats or
 * after falling 14.3 units below the camera. Each death spends a life from the GameManager's
 * PlataformLifes. Setting win halts all of this.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlatformPlayerController : MonoBehaviour
{
    [Header("Parametros de Personaje")]
    [Range(0.0f, 100.0f)]
    [SerializeField] public float moveSpeed;

    [Range(0.0f, 120.0f)]
    [SerializeField] public float maxSpeed;

    [Range(0.0f, 200.0f)]
    [SerializeField] public float jumpForce;

    private Rigidbody2D playerRb;
    private Animator animator;

    public bool isGrounded;
    public bool jump;

    public float ySpeed;
    public float xSpeed;

    public float temporalMoveSpeed;
    public float temporalJumpForce;

    public bool realentizado;

    public static PlatformPlayerController instance;


    public GameObject realentizadoParticles;
    public bool win;

    void Start()
    {
        instance = this;
        playerRb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }
    void Update()
    {
        if (!win)
        {
            animator.SetFloat("Speed", Mathf.Abs(playerRb.velocity.x));
            animator.SetBool("Grounded", isGrounded);
            animator.SetFloat("ySpeed", playerRb.velocity.y);

            ySpeed = playerRb.velocity.y;
            xSpeed = playerRb.velocity.x;


            if (Input.GetKeyDown("space") && isGrounded)
            {
                // The key press is latched here and consumed in FixedUpdate, because key-down
                // events are only reliable in Update.
                jump = true;
            }

            if (PlatformPlayerStats.instance.Energy == 0)
            {
                die();
            }
            if (transform.position.y < Camera.main.transform.position.y - 14.3f)
            {
                die();
            }
        }
    }

    private void FixedUpdate()
    {
        if (!win)
        {
            Vector3 fixedVelocity = playerRb.velocity;
            // On the ground, the whole velocity drops to 93% each physics step, so 10 becomes 9.3.
            // In the air there is no damping.
            fixedVelocity *= 0.93f;

            if (realentizado)
            {
                // While slowed, a moveSpeed of 50 gives 30 and a jumpForce of 14 gives 10.
                temporalMoveSpeed = moveSpeed * 0.6f;
                temporalJumpForce = jumpForce / 1.4f;
            }
            else
            {
                temporalMoveSpeed = moveSpeed;
                temporalJumpForce = jumpForce;
            }

            float h = Input.GetAxis("Horizontal");

            if (isGrounded)
            {
                playerRb.velocity = fixedVelocity;
            }

            // The 0.1 dead zone keeps the last facing when input is near zero.
            if (h > 0.1f)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            if (h < -0.1f)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }

            playerRb.AddForce(Vector2.right * temporalMoveSpeed * h);

            // Clamped after the force is added, so the horizontal speed left after this step stays
            // within plus or minus maxSpeed.
            float limitedSpeed = Mathf.Clamp(playerRb.velocity.x, -maxSpeed, maxSpeed);
            playerRb.velocity = new Vector2(limitedSpeed, playerRb.velocity.y);

            if (jump)
            {
                // Zeroing vertical speed first makes every jump the same height, whether the
                // player was rising or falling.
                playerRb.velocity = new Vector2(playerRb.velocity.x, 0f);
                playerRb.AddForce(Vector2.up * temporalJumpForce, ForceMode2D.Impulse);
                jump = false;
            }
        }
    }

    /// <summary>
    /// Any contact with a Platform or MovingPlatform object counts as ground, whichever side of it
    /// is touched.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if ((collision.gameObject.tag == "Platform"))
        {
            isGrounded = true;
        }
        if ((collision.gameObject.tag == "MovingPlatform"))
        {
            isGrounded = true;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if ((collision.gameObject.tag == "Platform"))
        {
            isGrounded = false;
        }
        if ((collision.gameObject.tag == "MovingPlatform"))
        {
            // Leaving a moving platform also clears the player's parent, so the player stops
            // riding along with it.
            gameObject.transform.parent = null;
            isGrounded = false;
        }
    }

    /// <summary>
    /// Each call spends one life. If that leaves the count at zero or below, the battle ends as
    /// lost; otherwise the scene reloads. For example, with 1 life left it drops to 0 and GAMEOVER
    /// runs.
    /// </summary>
    public void die()
    {
        GameManager.instance.GetComponent<PlataformLifes>().plataformLives--;
        if (GameManager.instance.GetComponent<PlataformLifes>().plataformLives <= 0)
        {
            GAMEOVER();
        }
        else 
        { 
            Repeat();
        }
    }

    void Repeat()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // The load takes effect later, so without this the still-active player could lose another
        // life every frame until then.
        gameObject.SetActive(false);
    }
    void GAMEOVER()
    {
        Debug.Log("Moristeeee");
        GameObject.FindGameObjectWithTag("BattleResult").GetComponent<BattleResult>().BattleEnds(false);
        // As in Repeat, no further die calls while the overworld loads.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Spawns the particle prefab at the player, parents it so it follows, and plays it. Each call
    /// adds one more instance.
    /// </summary>
    public void startRealentizadoParticles()
    {
        GameObject cloneParticles = Instantiate(realentizadoParticles, gameObject.transform.position, Quaternion.identity);
        cloneParticles.transform.parent = gameObject.transform;
        cloneParticles.GetComponent<ParticleSystem>().Play();
    }
}
