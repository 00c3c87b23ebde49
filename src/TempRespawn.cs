/*
 * When the "Player" enters this trigger, it is moved back to InitialPlayerZone and its sorting
 * order is reset to 0 after a fall. BattleManager then deals 30 damage, and PlayerGoingUp is
 * raised.
 */
using UnityEngine;

public class TempRespawn : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            GameObject.FindGameObjectWithTag("Player").transform.position = GameObject.FindGameObjectWithTag("InitialPlayerZone").transform.position;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Renderer>().sortingOrder = 0;
            GameObject.FindGameObjectWithTag("BattleManager").GetComponent<BattleManager>().TakeDamage(30);
            StormBattleEvents.PlayerGoingUp.Invoke();
        }
    }
}
