/*
 * Trigger zone that reports the player entering or leaving it through StormBattleEvents. On exit,
 * a grounded player raises PlayerFelt and an airborne one raises PlayerFeltCool. On entry it
 * raises PlayerOnGround.
 */
using UnityEngine;

public class FallCollider : MonoBehaviour
{
    public GameObject sideController;
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            if (!PlayerController.instance.playerOnAir)
            {
                if (!FallManager.instance.isActive())
                {
                    // When no fall is underway, the player's sorting order is taken from the
                    // linked SideController: -100 when it marks the top side and 0 otherwise,
                    // which draws the sprite behind or among other renderers.
                    if (sideController.GetComponent<SideController>().isTop)
                        GameObject.FindGameObjectWithTag("Player").GetComponent<Renderer>().sortingOrder = -100;
                    else
                        GameObject.FindGameObjectWithTag("Player").GetComponent<Renderer>().sortingOrder = 0;
                }
                StormBattleEvents.PlayerFelt.Invoke();
            }
            else
                StormBattleEvents.PlayerFeltCool.Invoke();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            StormBattleEvents.PlayerOnGround.Invoke();
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            
        }
    }
}
