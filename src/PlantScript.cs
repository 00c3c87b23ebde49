/*
 * Trap plant. Each frame it updates its view toward the player and compares distances: beyond 2
 * units it idles, and with an active player it looks between 0.8 and 2 units and traps at 0.8 or
 * closer. Trapping stops the player, pins them 0.5 above the plant, draws the plant at sorting
 * order 1 and, after a second, Fade shows the instructions. While the player's action is DISACTIVE
 * inside 2 units, the player stays pinned and fills ClickBar with A until its x scale reaches
 * 0.96, which releases them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PlantScript : MonoBehaviour
{
    private GlobalFunctions globalFunctions = new GlobalFunctions();

    private GameObject player;
    private Animator animator;
    public UnityEngine.UI.Text instructions;
    private float distance;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        distance = Vector2.Distance(transform.position, player.transform.position);
        // The early return means the pinning below only happens within 2 units.
        if(distance > 2){
            animator.SetBool("lookPlayer", false);
            globalFunctions.UpdateViewFollowingPlayer(animator);
            return;
        }

        if(PlayerController.instance.GetAction() != Actions.PlayerAction.DISACTIVE){
            if(distance > 0.8){
                animator.SetBool("lookPlayer", true);
                globalFunctions.UpdateViewFollowingPlayer(animator);
                return;
            }
            // The player's speed is set to 0 here but is not restored anywhere in this class.
            animator.SetBool("trapping", true);
            animator.SetBool("lookPlayer", false);
            globalFunctions.UpdateViewFollowingPlayer(animator);
            PlayerController.instance.moveSpeed = 0f;
            PlayerController.instance.transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
            GetComponent<SpriteRenderer>().sortingOrder = 1;
            StartCoroutine(Fade());
        }else{
            // Repinned every frame so the player cannot move away while trapped.
            PlayerController.instance.transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
            PlayerController.instance.moveSpeed = 0f;
            if(PlayerController.instance.GetAction() == Actions.PlayerAction.DISACTIVE){
                // Same rule as the penguin: each A press adds 0.06 to the bar, and 0.96 or more
                // frees the player.
                if(ClickBar.instance.bar.rectTransform.localScale.x < 0.96f){
                    if(InputManager.AButton()){
                        ClickBar.instance.SetSize(ClickBar.instance.bar.rectTransform.localScale.x + 0.06f);
                    }
                }else{
                    animator.SetBool("trapping", false);
                    GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                    globalFunctions.DisableObjects();
                    // Moving 2 units right leaves the player at about 2.06 from the plant (2
                    // across, 0.5 up), so the next frame takes the idle branch.
                    PlayerController.instance.transform.position = new Vector2(PlayerController.instance.transform.position.x + 2f, PlayerController.instance.transform.position.y);
                }
            }
        }        
    }

    /// <summary>
    /// Runs 1 second after the trap, placing the player on the plant again and showing the trapped
    /// message.
    /// </summary>
    IEnumerator Fade()
    {
        yield return new WaitForSeconds(1f);
        globalFunctions.EnableObjects();
        PlayerController.instance.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.5f, this.transform.position.z);
        GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
        GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Estas atrapado! Presiona SPACE muchas veces para salir";
    }
}
