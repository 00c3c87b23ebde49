/*
 * Movement, jumping, grounding and lives work as in PlatformPlayerController, but there is no
 * energy check and no slow, so the inspector speeds are used directly. The player dies on leaving
 * the area around the camera. A win freezes the body, while input and the animator keep being
 * processed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlatformPlayerControllerWithoutStats : MonoBehaviour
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
    public bool win;

    public float ySpeed;
    public float xSpeed;

    public static PlatformPlayerControllerWithoutStats instance;

    void Start()
    {
        instance = this;
        playerRb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }
    void Update()
    {
        // This runs every frame after a win. A static body with no gravity stays still, even
        // though the forces below are still applied.
        if (win)
        {
            playerRb.bodyType = RigidbodyType2D.Static;
            playerRb.gravityScale = 0;
        }

        animator.SetFloat("Speed", Mathf.Abs(playerRb.velocity.x));
        animator.SetBool("Grounded", isGrounded);
        animator.SetFloat("ySpeed", playerRb.velocity.y);

        ySpeed = playerRb.velocity.y;
        xSpeed = playerRb.velocity.x;

        if (Input.GetKeyDown("space") && isGrounded)
        {
            jump = true;
        }

        // With the camera at (0, 0), the player lives only while x is between -25 and 25 and y is
        // at least -15. So a player at (30, 0) dies.
        if (transform.position.y < Camera.main.transform.position.y - 15 || transform.position.x < Camera.main.transform.position.x - 25 || transform.position.x > Camera.main.transform.position.x + 25)
        {
            die();
        }
    }

    private void FixedUpdate()
    {
        Vector3 fixedVelocity = playerRb.velocity;
        // On the ground the velocity is cut to 93% each physics step, so 20 becomes 18.6.
        fixedVelocity *= 0.93f;

        float h = Input.GetAxis("Horizontal");

        if (isGrounded)
        {
            playerRb.velocity = fixedVelocity;
        }

        if (h > 0.1f)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        if (h < -0.1f)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }

        // Movement uses moveSpeed unchanged, because this controller has no slow state.
        playerRb.AddForce(Vector2.right * moveSpeed * h);

        float limitedSpeed = Mathf.Clamp(playerRb.velocity.x, -maxSpeed, maxSpeed);
        playerRb.velocity = new Vector2(limitedSpeed, playerRb.velocity.y);

        if (jump)
        {
            // The vertical speed is cleared before the impulse, so each jump reaches the same
            // height.
            playerRb.velocity = new Vector2(playerRb.velocity.x, 0f);
            playerRb.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
            jump = false;
        }
    }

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
            // The player leaves the platform's hierarchy when it steps off.
            gameObject.transform.parent = null;
            isGrounded = false;
        }
    }

    /// <summary>
    /// Spends a life, then either ends the battle as lost or reloads the scene.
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
        // Deactivating here stops Update from calling die again before the reloaded scene replaces
        // this object.
        gameObject.SetActive(false);
    }
    void GAMEOVER()
    {
        Debug.Log("Moristeeee");
        GameObject.FindGameObjectWithTag("BattleResult").GetComponent<BattleResult>().BattleEnds(false);
        // As in Repeat, no further die calls while the overworld loads.
        gameObject.SetActive(false);
    }
}
