/*
 * Base behaviour for every animal. Start runs the subclass's OnStart, picks a random patrol target
 * and caches the Rigidbody2D and Animator. Each Update runs patrol movement, the subclass's
 * OnUpdate, the estractor and taming prompts for wild animals, player following, selection, the
 * upgrade prompt and finally Habilidad. The animator's "wait" flag drives the wild cycle: Patrol
 * walks to target and sets wait on arrival or contact, and MyCoroutine clears it after a pause
 * with a new target. All prompts share one instructions panel through disabledInstructions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;
using UnityEngine.SceneManagement;

public abstract class GenericAnimalScript : MonoBehaviour
{
    /// <summary>
    /// Whether the animal is the selected companion; written to the animator every frame. Selecting
    /// or taming one animal clears it on the others in Animals.
    /// </summary>
    public bool targetPlayer = true;
    /// <summary>
    /// Each animal gets its own GlobalFunctions; the methods called here work only on their
    /// arguments and singletons.
    /// </summary>
    [HideInInspector] public GlobalFunctions globalFunctions = new GlobalFunctions();
    [Header("Animal")]
    public Animator animator;
    public float speed;
    public string actualScene;
    public new string name;
    [Header("Enlace neuronal")]
    public Item enlace;
    public Item estractor;
    public Item adn;
    public Item upgrade;
    public bool colision;
    /// <summary>
    /// Number of enlace uses needed to tame. Each use subtracts one and taming happens at zero or
    /// below, so 1, or any value of 0 or less, tames on the first use.
    /// </summary>
    public int numeroEnlaces = 1;
    /// <summary>
    /// Patrol destination in world space; GusanoScript also stores a plant's position here.
    /// </summary>
    [HideInInspector] public Vector2 target;
    [HideInInspector] public Rigidbody2D rigidbody;
    [HideInInspector] public Vector2 movement;
    [HideInInspector] public Vector2 lastMovement;
    public bool upgraded;
    public bool mount;
    public bool tamed;
    public bool follow;
    /// <summary>
    /// Set when a mount is left, on Start, and when another animal is taken or selected; the
    /// subclasses' mount prompt spends one button release to clear it.
    /// </summary>
    public bool sameFrame;
    public bool sameFrameSelect;
    public bool plantTarget;
    public bool eat;
    /// <summary>
    /// True once this animal has hidden the prompt panel. A prompt shown this frame reads as
    /// hidden, so a later block's else does not hide the panel an earlier block just showed.
    /// </summary>
    public bool disabledInstructions { get { return instructionsHidden || instructionsFrame == Time.frameCount; } set { instructionsHidden = value; if (!value) instructionsFrame = Time.frameCount; } }
    private bool instructionsHidden;
    /// <summary>
    /// Starts at -1 so that no frame matches before the first prompt is shown.
    /// </summary>
    private int instructionsFrame = -1;
    private List<Vector2> path;
    /// <summary>
    /// Tilemaps of objects tagged "Wrasp" at Start; objects tagged later are not added.
    /// </summary>
    private List<Tilemap> wrasp = new List<Tilemap>();
    private GameObject[] maps;
    private bool nullFound;

    public abstract void OnStart();
    public abstract void OnUpdate();
    public abstract void Habilidad();
    public abstract void animalSit();
    public abstract void animalStanUp();

    // Start is called before the first frame update
    void Start() {
        // Lines before the GetComponent calls below use the animator set in the Inspector, so it
        // must already be assigned there.
        OnStart();
        actualScene = SceneManager.GetActiveScene().name;
        // The first target is up to 10 units away on each axis; later targets from MyCoroutine are
        // up to 20.
        target.x = Random.Range(transform.position.x - 10, transform.position.x + 10);
        target.y = Random.Range(transform.position.y - 10, transform.position.y + 10);
        mount = false;
        animator.SetBool("targetPlayer", targetPlayer);
        sameFrame = true;
        sameFrameSelect = true;
        maps = GameObject.FindGameObjectsWithTag("Wrasp");
        for (int i = 0; i < maps.Length; i++)
        {
            wrasp.Add(maps[i].GetComponent<Tilemap>());
        }
        rigidbody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
            // Movement and the subclass's OnUpdate run first, and Habilidad runs last each frame.
            Movimiento();
            OnUpdate();
            // Resyncs the animator after OnUpdate may have changed targetPlayer.
            animator.SetBool("targetPlayer", targetPlayer);

            #region enlazado
            if (!tamed)
            {
                // Both wild prompts need the animal resting with wait true, within 3 units, and
                // the matching item active in quick access.
                if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3 && tamed == false && animator.GetBool("wait") == true && QuickAccessInv.instance.activeItem == estractor)
                {
                    GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                    GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona E para recoger adn al animal";
                    disabledInstructions = false;
                    if (InputManager.XButtonRelease() && QuickAccessInv.instance.activeItem == estractor)
                    {
                        // Each release while resting swaps one estractor for one adn.
                        GameManager.instance.DeleteItem(estractor.itemName, 1);
                        GameManager.instance.AddItem(adn.itemName, 1);
                    }
                }
                else
                {
                    if (!disabledInstructions)
                    {
                        GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                        disabledInstructions = true;
                    }
                }

                // Taming uses the same resting window; the prompt blocks share
                // disabledInstructions.
                if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3 && tamed == false && animator.GetBool("wait") == true && QuickAccessInv.instance.activeItem == enlace)
                {
                    GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                    GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona E para amaestrar al animal";
                    disabledInstructions = false;
                    if (InputManager.XButtonRelease() && QuickAccessInv.instance.activeItem == enlace)
                    {
                        GameManager.instance.DeleteItem(enlace.itemName, 1);
                        // For example, numeroEnlaces 3 needs three releases, each using one
                        // enlace; on the third it reaches 0, and the animal is tamed and gives 200
                        // XP.
                        numeroEnlaces -= 1;
                        if (numeroEnlaces <= 0)
                        {
                            CharacterStats.instance.AddXp(200);
                            tamed = true;
                            animator.SetBool("tamed", true);
                            targetPlayer = true;
                            animator.SetBool("targetPlayer", targetPlayer);
                            animator.SetFloat("moveX", 0);
                            animator.SetFloat("moveY", 0);
                            // The new animal joins Animals, so the loop skips it. Every other
                            // animal that was selected sits, and each other one loses selection,
                            // has its movement zeroed and gets both sameFrame flags set.
                            Animals.instance.animals.Add(this);
                            for (int i = 0; i < Animals.instance.animals.Count; i++) {
                                if (Animals.instance.animals[i] != this) {
                                    if (Animals.instance.animals[i].targetPlayer) Animals.instance.animals[i].animalSit();
                                    Animals.instance.animals[i].targetPlayer = false;
                                    Animals.instance.animals[i].movement.x = 0;
                                    Animals.instance.animals[i].movement.y = 0;
                                    Animals.instance.animals[i].rigidbody.velocity = movement;
                                    Animals.instance.animals[i].sameFrame = true;
                                    Animals.instance.animals[i].sameFrameSelect = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (!disabledInstructions)
                    {
                        GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                        disabledInstructions = true;
                    }
                }
            }
            #endregion
            #region montar

            // Following applies only to a tamed, selected animal that is not mounted and not
            // chasing a plant. Beyond 10 units it moves toward the player at speed 9; within 10
            // its move parameters are zeroed so it idles.
            if (mount == false && tamed == true && targetPlayer == true && !plantTarget) {
                if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) > 10)
                    globalFunctions.FollowPlayer(animator, PlayerController.instance.transform, 9);
                if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) <= 10) {
                    animator.SetFloat("moveX", 0);
                    animator.SetFloat("moveY", 0);
                }
            }
            #endregion

            #region seleccion
            // A tamed, unselected animal within 3 units offers selection. The release selects it,
            // sits and deselects any other selected animal, and calls animalStanUp on this one.
            if (targetPlayer == false && tamed == true && Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona E para seleccionar al animal";
                disabledInstructions = false;
                if (InputManager.XButtonRelease())
                {
                    targetPlayer = true;
                    animator.SetBool("targetPlayer", targetPlayer);
                    for (int i = 0; i < Animals.instance.animals.Count; i++) {
                        if (Animals.instance.animals[i] != this) {
                            if (Animals.instance.animals[i].targetPlayer) {
                                Animals.instance.animals[i].animalSit();
                                Animals.instance.animals[i].targetPlayer = false;
                            }
                            Animals.instance.animals[i].movement.x = 0;
                            Animals.instance.animals[i].movement.y = 0;
                            Animals.instance.animals[i].rigidbody.velocity = movement;
                            Animals.instance.animals[i].sameFrame = true;
                            Animals.instance.animals[i].sameFrameSelect = true;
                        }
                        else {
                            Animals.instance.animals[i].animalStanUp();
                        }
                    }
                }
            }
            else
            {
                if (!disabledInstructions)
                {
                    GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                    disabledInstructions = true;
                }
            }
            #endregion

            #region mejora

            // Uses one upgrade item, and only once. upgraded then raises the speed multiplier in
            // UpdateSpeed from 1.5 to 2.
            if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3 && tamed == true && QuickAccessInv.instance.activeItem == upgrade && !upgraded)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona E para recoger adn al animal";
                disabledInstructions = false;
                if (InputManager.XButtonRelease() && QuickAccessInv.instance.activeItem == upgrade)
                {
                    GameManager.instance.DeleteItem(upgrade.itemName, 1);
                    upgraded = true;
                }
            }
            else
            {
                if (!disabledInstructions)
                {
                    GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                    disabledInstructions = true;
                }
            }
            #endregion

            #region habilidad
            // Called every frame in every state; each subclass does its own checks.
            Habilidad();
            #endregion
        }

    public void Movimiento()
    {
        // Only wild animals patrol, and not while resting or while timeScale is 0.
        if (animator.GetBool("wait") == false && tamed == false && Time.timeScale != 0)
        {
            Patrol(animator);
        }
    }

    /// <summary>
    /// Ends a rest after waitTime seconds by clearing wait and choosing a target up to 20 units
    /// away on each axis.
    /// </summary>
    public IEnumerator MyCoroutine(int waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        animator.SetBool("wait", false);
        target.x = Random.Range(transform.position.x - 20, transform.position.x + 20);
        target.y = Random.Range(transform.position.y - 20, transform.position.y + 20);
    }

    public void Patrol(Animator animator)
    {
        if (animator.GetBool("wait") == false)
        {
            int time;
            // Contact shortens the rest to 1 second instead of 5.
            if (colision) time = 1;
            else time = 5;

            StopCoroutine(MyCoroutine(time));

            Vector2 direccion = new Vector2(0, 0);

            // If rigidbody is unassigned, the direction stays zero for this frame and the
            // component is fetched for the next.
            try {
                direccion = (target - rigidbody.position);
            }
            catch (UnassignedReferenceException) {
                rigidbody = GetComponent<Rigidbody2D>();
            }


            // angulo is the signed angle of direccion from +X, in -180..180 degrees. For example,
            // (0, -2) gives -90 and faces down, and (-4, 1) gives about 166 and faces left.
            float signo = (direccion.y >= 0) ? 1 : -1;//determina si esta arriba o abajo del inicio
            float angulo = (Vector2.Angle(Vector2.right, direccion)) * signo;//devuele en que diiereccion mira

            if ((angulo > -135 && angulo < -45))
            {
                globalFunctions.ViewDown(animator);
            }
            else if ((angulo > 0 && angulo < 45) || (angulo > -45 && angulo < 0))
            {
                globalFunctions.ViewRight(animator);
            }
            else if (angulo > 45 && angulo < 135)
            {
                globalFunctions.ViewUp(animator);
            }
            else
            {
                globalFunctions.ViewLeft(animator);
            }

            //mueve
            //cuando llega se detiene
            animator.transform.position = Vector2.MoveTowards(animator.transform.position, target, speed * Time.deltaTime);
            // Arrival within 0.1 units, or any current contact, ends the walk: velocity is zeroed,
            // wait is set and the rest timer starts.
            if (Vector2.Distance(animator.transform.position, target) < 0.1f || colision)
            {
                movement.x = 0;
                movement.y = 0;
                rigidbody.velocity = movement;
                animator.SetBool("wait", true);
                StartCoroutine(MyCoroutine(time));
            }
        }
    }

    /// <summary>
    /// Used while mounted. When still, it keeps the last heading; when moving, it copies the move
    /// vector into this animator and into the player's lastMove, so the rider faces the same way.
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
            PlayerController.instance.animator.SetFloat("lastMoveX", movement.x);
            PlayerController.instance.animator.SetFloat("lastMoveY", movement.y);
            animator.SetBool("mountMovement", true);
            lastMovement = movement;
        }
    }

    /// <summary>
    /// Set on any contact and cleared on any exit; Patrol reads it to stop early and rest for a
    /// shorter time.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        colision = true;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        colision = false;
    }
}
