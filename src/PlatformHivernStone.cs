/*
 * The finish trigger for the platform level. When the player touches it, it stops the eagle, the
 * camera, the player and the health controller, hides the UI, shows the finish canvas and plays
 * its image's animation. After 3.5 seconds it reports a win to the BattleResult-tagged object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformHivernStone : MonoBehaviour
{

    public GameObject FinishCanvas;

    public GameObject FinishImage;

    public GameObject UI;

    float timer = 0;
    private bool timerReached;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Platform Player"))
        {
            IceEagleAI.instance.finished = true;
            PlatformCameraMovement.instance.stop = true;
            PlatformPlayerController.instance.win = true;
            UI.SetActive(false);
            Healthcontroller.instance.finish = true;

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
