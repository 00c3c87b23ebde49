/*
 * When a Player-tagged collider touches it, marks the stone as picked on the GameManager's
 * QuantumStoneStatus.
 */
using UnityEngine;

public class QuantumStone : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            GameManager.instance.GetComponent<QuantumStoneStatus>().alreadyPicked = true;
        }
    }
}
