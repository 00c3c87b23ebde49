/*
 * Pickup that, when the player enters its trigger, hands protectionAmount to the BattleManager's
 * AddProtection and then destroys itself, so it can be collected only once.
 */
using UnityEngine;
using NaughtyAttributes;

public class ProteccionAntiTormenta : MonoBehaviour
{
    [BoxGroup("Proteccion")]
    [Range(0, 100)]
    public float protectionAmount;


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player"))
        {
            GameObject.FindGameObjectWithTag("BattleManager").GetComponent<BattleManager>().AddProtection(protectionAmount);

            Destroy(gameObject);
        }
    }
}
