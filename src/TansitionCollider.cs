/*
 * Tracks whether the "Player" is inside this trigger. When StormBattleEvents.TransitionFase2
 * fires, it waits 1.3 seconds. If the player is still inside, it draws the player behind the scene
 * and raises PlayerFelt, which ends any wind attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TansitionCollider : MonoBehaviour
{
    public bool risk = false;

   private void Awake()
    {
        StormBattleEvents.TransitionFase2.AddListener(Transition);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            risk = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            risk = false;
        }
    }

    private void Transition()
    {
        try
        {
            StartCoroutine(FallCo());
        }
        catch (System.Exception) { }
       
    }

    private IEnumerator FallCo()
    {
        yield return new WaitForSeconds(1.3f);
        // risk is read after the wait, so leaving the area during those 1.3 seconds avoids the
        // fall.
        if (risk )
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Renderer>().sortingOrder = -100;
            StormBattleEvents.PlayerFelt.Invoke();
            
        }

    }
}
