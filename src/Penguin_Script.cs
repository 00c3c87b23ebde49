/*
 * Penguin enemy. Each frame it measures the distance to the player, or to the animal targeting the
 * player when leonActive is set. Beyond 10 units it patrols random targets, pausing between legs
 * through the wait animator bool and MyCoroutine. Within range it flees that animal or follows an
 * active player, and at 0.5 units or closer it sets isSwallowing, after which SwallowingBehaviour
 * sets eaten and the player must fill ClickBar with the A button to get out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class Penguin_Script : MonoBehaviour
{
    public static Penguin_Script instance;
    private GlobalFunctions globalFunctions = new GlobalFunctions();

    public Animator animator;
    public float speed;
    /// <summary>
    /// Starts as speed and is replaced by the speed of the targeting animal, which becomes the flee
    /// speed.
    /// </summary>
    private float auxspeed;
    private Transform playerPos;
    public Transform leonPos;
    private bool enabledObjects;
    public bool eaten;
    [HideInInspector]public Rigidbody2D rigidbody;
    [HideInInspector]public Vector2 movement;

    /// <summary>
    /// These bounds only pick the first patrol target; later targets come from MyCoroutine around
    /// the current position.
    /// </summary>
    [Header("Coordenadas Limites")]
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;

    private Vector2 target;
    public float distance;

    public bool colision;
    private List<Tilemap> wrasp = new List<Tilemap>();
    private GameObject[] maps;
    private bool nullFound;

    private void Start(){
        enabledObjects = false;
        if(instance == null){
            instance = this;
        }
        auxspeed = speed;
        target.x = Random.Range(minX, maxX);
        target.y = Random.Range(minY, maxY);
        playerPos = GameObject.FindGameObjectWithTag("Player").transform;
        rigidbody = GetComponent<Rigidbody2D>();
        maps = GameObject.FindGameObjectsWithTag("Wrasp");
        for (int i = 0; i < maps.Length; i++) {
            try{
                wrasp.Add(maps[i].GetComponent<Tilemap>());
            }catch(System.Exception){}
        }
        // This switches off collisions between layers 8 and 19 for the whole physics scene, not
        // only for this object.
        Physics2D.IgnoreLayerCollision(8,19);
    }

    void Update(){
        if(PlayerController.instance.leonActive){
            // If several animals have targetPlayer set, the last one in the list wins.
            for (int i = 0; i < Animals.instance.animals.Count; i++) {
                if(Animals.instance.animals[i].targetPlayer){
                    leonPos = Animals.instance.animals[i].transform;
                    auxspeed = Animals.instance.animals[i].speed;
                }
            }
            distance = Vector2.Distance(transform.position, leonPos.position);
        }else{
            distance = Vector2.Distance(transform.position, playerPos.position);
            leonPos = null;
        }          
        
        // Example: distance 12 patrols; 3 with an active player follows; 0.4 swallows.
        if (distance > 10f){
            PenguinPatrol(animator);
        }else if(PlayerController.instance.GetAction() != Actions.PlayerAction.DISACTIVE || PlayerController.instance.leonActive){
            if(distance > 0.5f){
                if(PlayerController.instance.leonActive){
                    // Each axis is set to the full auxspeed away from the animal, so with auxspeed
                    // 2 the velocity is (±2, ±2), about 2.83 overall.
                    if(leonPos.position.x > transform.position.x){
                        movement.x = - auxspeed;
                    }else{
                        movement.x = auxspeed;
                    }
                    if(leonPos.position.y > transform.position.y){
                        movement.y = - auxspeed;
                    }else{
                        movement.y = auxspeed;
                    }
                    rigidbody.velocity = movement;
                    AnimationController();
                }else{
                    globalFunctions.FollowPlayer(animator, playerPos, speed);
                }
            }else{
                animator.SetBool("isSwallowing", true);
            }
        }else{
            // With an inactive player and no animal, it patrols only while not already waiting or
            // swallowing.
            if(!animator.GetBool("wait") && !animator.GetBool("isSwallowing")){
                PenguinPatrol(animator);
            }
        }

        if(eaten){
            // enabledObjects makes the UI setup run once per capture.
            if(!enabledObjects){
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Penguin te ha comido! Presiona SPACE muchas veces para salir";
                globalFunctions.EnableObjects();
                enabledObjects = true;
            }
            // Each A press adds 0.06; from the 0.1 that ClickBar sets at Start, 14 presses reach
            // 0.94 and the 15th reaches 1.0, which ends the capture.
            if(ClickBar.instance.bar.rectTransform.localScale.x < 0.96f){
                if(InputManager.AButton()){
                    ClickBar.instance.SetSize(ClickBar.instance.bar.rectTransform.localScale.x + 0.06f);
                }
            }else{
                eaten = false;
                enabledObjects = false;
                globalFunctions.DisableObjects();
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The next target is picked within 20 units on each axis of the current position, not inside
    /// minX to maxY.
    /// </summary>
    IEnumerator MyCoroutine(int waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        animator.SetBool("wait", false);
        target.x = Random.Range(transform.position.x - 20f, transform.position.x + 20f);
        target.y = Random.Range(transform.position.y - 20f, transform.position.y + 20f);
    }

    private void PenguinPatrol(Animator animator){
        if(!animator.GetBool("wait")){
            int time = 5;
            if(colision){
                time = 1;
            }
            StopCoroutine(MyCoroutine(time));
            
            Vector2 vectorDireccion = new Vector2(0f, 0f);
            try{
                vectorDireccion = target - rigidbody.position;
            }catch(UnassignedReferenceException){
                rigidbody = GetComponent<Rigidbody2D>();
            }

            // Vector2.Angle is unsigned, 0 to 180; the y sign turns it into -180 to 180, so
            // direction (0,-1) gives -90 and faces down.
            float sign = (vectorDireccion.y >= 0) ? 1 : -1;
            float angle = Vector2.Angle(Vector2.right, vectorDireccion) * sign;

            if (angle > -135 && angle < -45){
                globalFunctions.ViewDown(animator);
            }else if ((angle > 0 && angle < 45) || (angle > -45 && angle < 0)){
                globalFunctions.ViewRight(animator);
            }else if (angle > 45 && angle < 135){
                globalFunctions.ViewUp(animator);
            }else{
                globalFunctions.ViewLeft(animator);
            }

            // Moves the transform directly at speed units per second rather than setting the
            // rigidbody velocity.
            animator.transform.position = Vector2.MoveTowards(animator.transform.position, target, speed * Time.deltaTime);
            // Arriving within 0.1 units or touching anything stops and waits; the wait is 1 second
            // while colliding and 5 otherwise.
            if(Vector2.Distance(animator.transform.position, target) < 0.1f || colision){
                movement.x = 0f;
                movement.y = 0f;
                rigidbody.velocity = movement;
                animator.SetBool("wait", true);
                StartCoroutine(MyCoroutine(time));
            }
        }
    }

    public void OnCollisionEnter2D(Collision2D collision){
        // Any contact sets colision, but only Water also starts a 1-second wait at once.
        colision = true;
        if(collision.gameObject.tag == "Water") {
            animator.SetBool("wait", true);
            StartCoroutine(MyCoroutine(1));
        }
    }

    public void OnCollisionExit2D(Collision2D collision){
        colision = false;
    }

    public void AnimationController(){
        animator.SetFloat("moveX", movement.x);
        animator.SetFloat("moveY", movement.y);
    }


}
