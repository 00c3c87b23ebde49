/*
 * Runs the player character each frame. Speed comes from CharacterStats plus the overclocking
 * bonus and a collision slowdown, input from InputManager becomes Rigidbody2D velocity, and the
 * pirueta runs as a short timed burst guarded by two coroutines. The action field gates the work:
 * DISACTIVE hides and freezes the body, noAction skips input, and other values decide whether
 * walking velocity applies and what the animator shows. The mouse button drives an equipped tool,
 * boat or consumable. Collisions record water contact for boat placement and push the player back
 * from Harm objects.
 */
using NaughtyAttributes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Set in Start only while null, so the first controller to start keeps it; HealthBarController
    /// reads and clears the overclocking fields through it.
    /// </summary>
    public static PlayerController instance;
    [Header("Configuracion")]
    [Range(0, 50)]
    public float moveSpeed;

    /// <summary>
    /// Length in seconds of the pirueta's movement phase; piruetaTime counts down from it and is
    /// reset to it when the phase ends.
    /// </summary>
    [Range(0f, 1f)]
    [BoxGroup("Pirueta")]
    public float startPiruetaTime;
    [Range(1, 50f)]
    [BoxGroup("Pirueta")]
    public float piruetaSpeed;
    /// <summary>
    /// The cooldown is piruetaWaitTime plus piruetaDelay from the press: 1 and 0.2 allow a new
    /// pirueta after 1.2 s.
    /// </summary>
    [Range(0f, 60f)]
    [BoxGroup("Pirueta")]
    public float piruetaWaitTime;
    private float piruetaTime;


    [Range(0f, 10f)]
    [BoxGroup("Pirueta")]
    public float piruetaDelay = 0.2f;


    [Range(-10f, 10)]
    [BoxGroup("Pirueta")]
    public float piruetaParticleOffsetX;
    [Range(-10f, 10)]
    [BoxGroup("Pirueta")]
    public float piruetaParticleOffsetY;
    [BoxGroup("Pirueta")]
    public GameObject piruetaExplosion;

    /// <summary>
    /// pirueta holds from the press until the countdown ends, startPirueta turns true piruetaDelay
    /// after the press, and ablePirueta stays false through the cooldown; the burst moves only
    /// while the first two are both true.
    /// </summary>
    private bool pirueta;
    private bool ablePirueta = true;
    private bool startPirueta;
    public bool leonActive;

    [BoxGroup("Herramienta")]
    public GameObject tool;
    [BoxGroup("Herramienta")]
    [Range(0f, 30f)]
    public float toolDistanceFromBody;
    private GameObject instanciedTool;
    private bool buttonPressed = false;
    [BoxGroup("Consumible")]
    public Item consumible;
    [BoxGroup("Boat")]

    public GameObject equippedBoat;

    [BoxGroup("Daño por accion")]
    [Range(0f, 20f)]
    public float actionDamage;
    [BoxGroup("Daño por accion")]
    [Range(0f, 20f)]
    public float actionDamageTime;

    [BoxGroup("Overcloking")]
    public bool overcloking;
    [BoxGroup("Overcloking")]
    public float overclokingBonus;

    /// <summary>
    /// Set on the Left Shift release that switches overclocking on, so the second check in that
    /// same release clears it instead of switching straight back off.
    /// </summary>
    bool entro;

    /// <summary>
    /// Signed offset added to moveSpeed: RealentizarJugador subtracts and RegresarVelocidadJugador
    /// adds, so paired calls with the same value cancel.
    /// </summary>
    [BoxGroup("Colision")]

    public float RealentizacionColision;
    [HideInInspector] public CapsuleCollider2D collision2D;

    [HideInInspector]
    public Vector2 movement;
    [HideInInspector] public Vector2 lastMovement;
    [HideInInspector] public Rigidbody2D rigidbody;
    [HideInInspector] public Animator animator;

    [ReadOnly] public Vector3 playerPosBeforeBoat = Vector3.zero;

    public Actions.PlayerAction action;

    //Dependencia de animacion
    int toolLevel;

    [HideInInspector]
    public bool playerOnAir;

    bool waterCollision;//Detector de colision con el agua.
    Vector2 waterTarget;//El punto de contacto actual del jugador con el agua.
    public void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Update uses these cached components every frame without checks, so the object needs a
        // Rigidbody2D, Animator, CapsuleCollider2D, SpriteRenderer and AudioSource.
        rigidbody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        piruetaTime = startPiruetaTime;
        collision2D = GetComponent<CapsuleCollider2D>();
        
        renderer = GetComponent<SpriteRenderer>();
        // The inspector value is an item object; it is swapped for its Item.prefabInScene, which
        // is spawned as a child at the player's position.
        if (tool)
        {
            tool = tool.GetComponent<Item>().prefabInScene;
            instanciedTool = Instantiate(tool, transform.position, Quaternion.identity, transform);
        }
        // Layer collision settings are global, so every object on layers 8 and 21 stops colliding
        // with the other layer, not only the player.
        Physics2D.IgnoreLayerCollision(8, 21);

        audioSource = GetComponent<AudioSource>();
        ThormentEvents.playerLoaded.Invoke();

    }
    bool isPiruetaParticleInstancied = false;
    SpriteRenderer renderer;

    float actionCount;
    // Update is called once per frame
    void Update()
    {

        if (action != Actions.PlayerAction.DISACTIVE && action != Actions.PlayerAction.noAction)
        {
            // The red flash of a hit stays until colorCo clears it.
            if (!harmActive) renderer.color = Color.white;
            rigidbody.bodyType = RigidbodyType2D.Dynamic;
            collision2D.enabled = true;
            // Each Left Shift release toggles overclocking. Switching on needs it off, the ability
            // unlocked and currentHP above a tenth of maxHP; the bonus is added on and removed
            // off, so overclokingBonus returns to its prior value.
            if (Input.GetKeyUp(KeyCode.LeftShift))
            {
                if (!overcloking && CharacterStats.instance.currentHP > CharacterStats.instance.maxHP / 10 && AbilitiesSystem.instance.overcloking[0])
                {
                    overclokingBonus += CharacterStats.instance.bonusVelOvercloking;
                    overcloking = true;
                    entro = true;
                }
                if (overcloking)
                {
                    if (entro)
                    {
                        entro = false;
                    }
                    else
                    {
                        overclokingBonus -= CharacterStats.instance.bonusVelOvercloking;
                        overcloking = false;
                    }
                }

            }
            // e.g. base 5, bonus 2 and slowdown -3 give 4. Negative totals become 0 and any
            // positive total under 1 becomes 1.
            moveSpeed = CharacterStats.instance.playerVel + overclokingBonus + RealentizacionColision;

            if (moveSpeed < 0f) moveSpeed = 0;
            if (moveSpeed > 0f && moveSpeed < 1) moveSpeed = 1;
            // Axes are scaled separately without normalizing, so a full diagonal at speed 4 gives
            // (4, 4), about 5.66 units per second.
            movement.x = InputManager.Horizontal() * moveSpeed;
            movement.y = InputManager.Vertical() * moveSpeed;


            // Other actions leave velocity as physics left it, apart from the pirueta burst below.
            if (action == Actions.PlayerAction.caminar || action == Actions.PlayerAction.atacar)
            {
                rigidbody.velocity = movement;
            }
            // The collider was enabled a few lines up; this later assignment sets its state for
            // the frame. The global layer 4 and 20 setting is restored by any action other than
            // navegar.
            if (action == Actions.PlayerAction.navegar)
            {

                collision2D.enabled = false;
                Physics2D.IgnoreLayerCollision(4, 20, true);
            }
            else
            {
                collision2D.enabled = true;
                Physics2D.IgnoreLayerCollision(4, 20, false);
            }

            // startPirueta is cleared after both coroutines start, since each waits before
            // writing, so the burst waits piruetaDelay after the trigger.
            if (InputManager.AButton() && ablePirueta)
            {
                StartCoroutine(piruetaWaitCo());
                pirueta = true;
                ablePirueta = false;
                animator.SetTrigger("pirueta");
                StartCoroutine(delayPirueta());
                startPirueta = false;
            }

            // Runs after walking velocity is set, so it overrides it: movement (4, 0) with
            // piruetaSpeed 3 moves at (12, 0). With no input it uses lastMovement, which
            // AnimationController set on an earlier frame.
            if (pirueta && startPirueta)
            {
                // The particle spawns once per pirueta at the offset from the body; the flag
                // resets when the burst ends.
                if (piruetaExplosion && !isPiruetaParticleInstancied)
                {

                    Instantiate(piruetaExplosion, new Vector3(rigidbody.position.x + piruetaParticleOffsetX, rigidbody.position.y + piruetaParticleOffsetY, 0f), Quaternion.identity);
                    isPiruetaParticleInstancied = true;
                }
                if (piruetaTime <= 0f)
                {
                    piruetaTime = startPiruetaTime;
                    pirueta = false;
                    rigidbody.velocity = Vector2.zero;
                    isPiruetaParticleInstancied = false;
                    playerOnAir = false;
                    ThormentEvents.FinPirueta.Invoke();
                }
                else
                {
                    piruetaTime -= Time.deltaTime;

                    if (movement != Vector2.zero)
                        rigidbody.velocity = movement * piruetaSpeed;
                    else
                        rigidbody.velocity = lastMovement * piruetaSpeed;
                    playerOnAir = true;
                }

            }
            //Cambiar la herramienta que usara el jugador
            if (tool)
            {
                if (!instanciedTool)
                    ChangeTool(tool);
            }

            //Usar la herramineta o true si hay barco equipado
            if (Input.GetMouseButtonDown(0))
            {

                // With a tool the press arms and shows it; with only a boat or consumable the
                // press is just recorded.
                if (instanciedTool)
                {
                    instanciedTool.GetComponent<ITool>().SetAction();
                    buttonPressed = true;
                    instanciedTool.SetActive(true);
                }
                else if (equippedBoat || consumible)
                    buttonPressed = true;
            }


            //Activar la accion de la herramienta y la detiene.
            if (buttonPressed)
            {
                // While held, the tool's Accion runs every frame; with a boat, GenerateBoat is
                // retried every frame until it spawns one and clears equippedBoat.
                if (instanciedTool)
                    instanciedTool.GetComponent<ITool>().Accion();
                else if (equippedBoat)
                    GenerateBoat();
            }
            else
            {
                if (instanciedTool)
                {
                    instanciedTool.GetComponent<ITool>().DisActive();
                    instanciedTool.SetActive(false);
                }
            }

            //La accion deja de activarse
            if (Input.GetMouseButtonUp(0) && buttonPressed)
            {
                // Release resets action to caminar whatever the tool set meanwhile.
                action = Actions.PlayerAction.caminar;
                buttonPressed = false;
            }

            if (InputManager.YButton() && consumible)
            {
                Consumir();
            }

            AnimationController();


        }
        else if (action == Actions.PlayerAction.DISACTIVE)
        {
            // noAction reaches neither branch, so the body keeps its last settings.
            renderer.color = new Color(0f, 0f, 0f, 0f);
            rigidbody.bodyType = RigidbodyType2D.Static;
            collision2D.enabled = false;
        }




        // Runs outside the active branch too. actionCount is not reset when the action ends, so
        // partial time carries into the next picar or talar; actionDamageTime 2 and actionDamage 1
        // cost 1 point about every 2 seconds.
        if (action == Actions.PlayerAction.picar || action == Actions.PlayerAction.talar)
        {
            if (actionCount >= actionDamageTime)
            {
                actionCount = 0;
                HealthBarController.instance.TakeDamage(actionDamage);
            }
            actionCount += Time.deltaTime;

        }

        // The footstep loop starts once, when movement begins, and stops whenever the animator's
        // movement flag is false or the player is inactive, which leaves the flag as it was.
        if (animator.GetBool("movement") && action != Actions.PlayerAction.DISACTIVE && action != Actions.PlayerAction.noAction)
        {

            if (!stepsSound)
            {
                audioSource.Play();
                audioSource.loop = true;
                stepsSound = true;
            }
        }
        else
        {
            stepsSound = false;
            audioSource.Stop();
        }

    }
    /// <summary>
    /// Heals by energyAmount, then removes one item named after the sprite of the second Image
    /// under the selected QAbuttons entry; GetComponentsInChildren includes the button's own Image,
    /// and Slot.selected counts from 1, so it must be at least 1 here.
    /// </summary>
    void Consumir()
    {
        HealthBarController.instance.HealDamage(consumible.energyAmount);
        GameManager.instance.DeleteItem(GameManager.instance.QAbuttons[Slot.selected-1].GetComponentsInChildren<Image>()[1].sprite.name, 1);
        int temp = Slot.selected;
        consumible = null;
        Slot.selected = -1;
        Slot.selected = temp;



    }

    void AnimationController()
    {
        if (movement.x == 0 && movement.y == 0)
        {
            animator.SetBool("movement", false);
            animator.SetFloat("lastMoveX", lastMovement.x);
            animator.SetFloat("lastMoveY", lastMovement.y);
        }
        else
        {
            animator.SetBool("movement", true);
            animator.SetFloat("moveX", movement.x);
            animator.SetFloat("moveY", movement.y);
            lastMovement = movement;
        }

        // Forcing the flag off for these actions also stops footsteps, since Update reads the same
        // flag.
        if (action == Actions.PlayerAction.talar
        || action == Actions.PlayerAction.picar
        || action == Actions.PlayerAction.navegar)
        {
            animator.SetBool("movement", false);
        }

        // The animator receives the enum's underlying number, so reordering Actions.PlayerAction
        // changes the states it selects.
        animator.SetInteger("action", (int)action);
        animator.SetInteger("toolLevel", toolLevel);


    }
    public void SetAction(Actions.PlayerAction action)
    {
        this.action = action;
    }
    public void SetAction(Actions.PlayerAction action, int toolLevel)
    {
        this.action = action;
        this.toolLevel = toolLevel;
    }

    public Actions.PlayerAction GetAction()
    {
        return action;
    }
    IEnumerator piruetaWaitCo()
    {
        yield return new WaitForSeconds(piruetaWaitTime + piruetaDelay);
        ablePirueta = true;
    }
    IEnumerator delayPirueta()
    {

        yield return new WaitForSeconds(piruetaDelay);
        startPirueta = true;


    }

    public void RealentizarJugador(float velocidad)
    {
        RealentizacionColision -= velocidad;
    }
    public void RegresarVelocidadJugador(float velocidad)
    {
        RealentizacionColision += velocidad;
    }

    /// <summary>
    /// Destroys the previous copy before spawning the new one as a child; passing null leaves no
    /// tool.
    /// </summary>
    public void ChangeTool(GameObject tool)
    {
        if (instanciedTool)
            Destroy(instanciedTool);
        this.tool = tool;
        if (tool)
            instanciedTool = Instantiate(tool, transform.position, Quaternion.identity, transform);
    }
    public void EquipConsumible(Item consumible)
    {
        this.consumible = consumible;
    }
    public void EquipBoat(GameObject boat)
    {
        equippedBoat = boat;
    }
    /// <summary>
    /// Works only while touching water. The 0.2 raise is written into waterTarget, which
    /// OnCollisionStay2D overwrites later. Player at (0, 0) with contact (1, -0.2) gives target (1,
    /// 0) and a boat at (1.9, 0).
    /// </summary>
    void GenerateBoat()
    {

        if (waterCollision)
        {
            waterTarget.y += 0.2f;
            Vector2 dir = waterTarget - new Vector2(transform.position.x, transform.position.y);
            Vector3 newPosition = transform.position;
            newPosition += (Vector3)dir.normalized * 1.9f;
            Instantiate(equippedBoat, newPosition, Quaternion.identity);

            GameManager.instance.DeleteItem(GameManager.instance.QAbuttons[Slot.selected-1].GetComponentsInChildren<Image>()[1].sprite.name,1);
            Slot.selected = -1;
            equippedBoat = null;
        }
    }

    bool harmActive;
    AudioSource audioSource;
    bool stepsSound;

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Water"))
        {
            
            waterCollision = true;
        }


        // harmActive blocks repeat hits until colorCo clears it 0.1 s later. The push is the first
        // contact's normal times 5000, e.g. (0, 1) gives (0, 5000).
        if (collision.collider.CompareTag("Harm"))
        {
            if (!harmActive)
            {
                harmActive = true;
                ContactPoint2D contactPoint;
                int appliedForce = 5000;
                contactPoint = collision.GetContact(0);
                Vector2 direction = new Vector2(contactPoint.normal.x * appliedForce, contactPoint.normal.y * appliedForce);
                rigidbody.AddForce(direction);
         
               
                    Color c = new Color();
                    c.a = 255f;
                    c.r = 255f;
                    c.g = 0f;
                    c.b = 0f;
                    renderer.color = c;
                    StartCoroutine(colorCo(renderer));
                    
                
                
            }
        }
    }
    /// <summary>
    /// Same push and flash as a Harm collision but without the harmActive check, so each call
    /// pushes again and starts another colorCo.
    /// </summary>
    public void Damage(Collision2D collision)
    {
        harmActive = true;
        ContactPoint2D contactPoint;
        int appliedForce = 5000;
        contactPoint = collision.GetContact(0);
        Vector2 direction = new Vector2(contactPoint.normal.x * appliedForce, contactPoint.normal.y * appliedForce);
        rigidbody.AddForce(direction);

        Color c = new Color();
        c.a = 255f;
        c.r = 255f;
        c.g = 0f;
        c.b = 0f;
        renderer.color = c;
        StartCoroutine(colorCo(renderer));
    }

    /// <summary>
    /// Keeps the last contact point of each physics step for GenerateBoat.
    /// </summary>
    public void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Water"))
        {
            waterTarget = collision.GetContact(collision.contactCount-1).point;
        }
    }
    public void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Water"))
        {
            waterCollision =false;
        }
    }
    IEnumerator colorCo(SpriteRenderer r)
    {
        yield return new WaitForSeconds(0.1f);
        Color c = new Color();
        c.a = 255f;
        c.r = 255f;
        c.g = 255f;
        c.b = 255f;
        r.color = c;
        harmActive = false;
    }
}
