/*
 * Ends the platform battle when an object tagged Platform Player enters this trigger. It sets the
 * finish flags on the boss, the platform camera and the player, shows the finish canvas and
 * animation, and after 3.5 seconds reports a win to the object tagged BattleResult.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformElderStone : MonoBehaviour
{
    public PlatformCameraShake shake;
    public GameObject FinishCanvas;
    public GameObject FinishImage;
    private float timer;
    bool timerReached;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Platform Player"))
        {
            MeothorAI.instance.finished = true;
            PlatformCameraMovement.instance.stop = true;
            PlatformPlayerControllerWithoutStats.instance.win = true;
            FinishCanvas.SetActive(true);
            FinishImage.GetComponent<Animator>().SetBool("Play", true);
            StartCoroutine(waitToFinish());
        }
    }

    IEnumerator waitToFinish()
    {
        yield return new WaitForSeconds(3.5f);
        GameObject.FindGameObjectWithTag("BattleResult").GetComponent<BattleResult>().BattleEnds(true);
    }
}
