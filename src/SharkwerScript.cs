/*
 * Sea creature that patrols random points within movementRange of its spawn point and pauses 3
 * seconds at each. When the player comes within fieldOfView it follows, and at 1.5 units or closer
 * it sets shoot, inverts BoatScript's controls for 5 seconds, shows a message and enters standBy.
 * During standBy it patrols again until ReinvertirEffect clears it. Touching a Wrasp-tagged
 * collider makes it pause and then head back to the spawn point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

public class SharkwerScript : MonoBehaviour
{
    GameObject player;
    private Vector2 target;
    private GlobalFunctions globalFunctions = new GlobalFunctions();
    private Animator animator;
    private float minX;
    private float maxX;
    private float minY;
    private float maxY; 
    private float distance;
    private Vector2 mainPoint;

    [BoxGroup("Configuracion")]
    [Header("Rango de Movimiento")]
    [Range(0,20)]
    public int movementRange;
    [BoxGroup("Configuracion")]
    [Header("Velocidad")]
    [Range(0,20)]
    public float speed;
    [BoxGroup("Configuracion")]
    [Header("Rango de vision")]
    [Range(0,10)]
    public int fieldOfView;
    private bool standBy;

    void Start()
    {
        // The spawn point is both the patrol centre and where Wrasp contact sends it; with
        // movementRange 5 at x 10, targets fall between 5 and 15.
        mainPoint = transform.position;
        minX = transform.position.x - movementRange;
        maxX = transform.position.x + movementRange;
        minY = transform.position.y - movementRange; 
        maxY = transform.position.y + movementRange;
        player = GameObject.FindGameObjectWithTag("Player");
        animator = GetComponent<Animator>();
        RestartTarget();
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector2.Distance(transform.position, player.transform.position);
        // standBy makes it ignore the player while the 5-second inversion runs.
        if(distance > fieldOfView || standBy){
            if(!animator.GetBool("wait")){
                animator.SetBool("shoot", false);
                StopCoroutine(Wait(target));
                Patrol();
            }
        }else{
            if(distance > 1.5){
                globalFunctions.FollowPlayer(animator, player.transform, speed);
                animator.SetBool("shoot", false);
            }else{
                animator.SetBool("shoot", true);
                InvertirEffect();
                // Because standBy sends the following frames to the patrol branch, the effect and
                // its coroutine start once per encounter rather than every frame.
                standBy = true;
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Oh no! Sharkwer ha invertido tus controles, Espera 5 seg";
                globalFunctions.UpdateViewFollowingPlayer(animator);
            }
        }
    }

    private void InvertirEffect(){
        BoatScript.instance.invertir = true;
        StartCoroutine(ReinvertirEffect());
    }

    IEnumerator ReinvertirEffect()
    {
        // After 5 seconds the controls return to normal, the shared message box is hidden and the
        // player can be targeted again.
        yield return new WaitForSeconds(5f);
        BoatScript.instance.invertir = false;
        GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false); 
        standBy = false;
    }

    private void Patrol(){
        animator.transform.position = Vector2.MoveTowards(animator.transform.position, target, speed * Time.deltaTime);
        // The next target is picked right away and handed to Wait, which applies it after the
        // 3-second pause.
        if(Vector2.Distance(animator.transform.position, target) < 0.2f){
            animator.SetBool("wait", true);
            RestartTarget();
            StartCoroutine(Wait(target));
        }
    }

    public void RestartTarget(){
        target.x = Random.Range(minX, maxX);
        target.y = Random.Range(minY, maxY);
    }

    /// <summary>
    /// newPoint is the already chosen target after a patrol leg, or mainPoint after a Wrasp
    /// contact.
    /// </summary>
    IEnumerator Wait(Vector2 newPoint)
    {
        yield return new WaitForSeconds(3f);
        animator.SetBool("wait", false);
        target = newPoint;
        // One extra step is taken at once, so it starts moving on the frame the pause ends.
        animator.transform.position = Vector2.MoveTowards(animator.transform.position, target, speed * Time.deltaTime);
    }

    public void OnCollisionEnter2D(Collision2D collision){
        if(collision.gameObject.tag == "Wrasp") {
            // The wait check stops repeated contacts during a pause from stacking more coroutines.
            if(!animator.GetBool("wait")){
                animator.SetBool("wait", true);
                StartCoroutine(Wait(mainPoint));
            }
        }
    }
}
