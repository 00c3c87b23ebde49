/*
 * Tracks through isTop whether the player is inside this trigger, and FallCollider reads it to
 * choose a sorting order. Enter and exit change it only while no fall is active, and PlayerGoingUp
 * always clears it.
 */
using UnityEngine;
using UnityEngine.Events;

public class SideController : MonoBehaviour
{
    public bool isTop;

    private void Awake()
    {
        StormBattleEvents.PlayerGoingUp.AddListener(PlayerGoingUp);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            if (!FallManager.instance.isActive())
                isTop = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            if (!FallManager.instance.isActive())
                isTop = false;
        }
    }

    private void PlayerGoingUp()
    {
        isTop = false;
    }
}
