/*
 * Hides the Vinilo object once ViniloStatus.isTaken is set on the GameManager. When the player
 * enters this trigger, it sets that flag and adds one Vinilo item.
 */
using UnityEngine;

public class NoAppearAfterTaken : MonoBehaviour
{
    public GameObject Vinilo;

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the flag hides the object even when it was set somewhere else.
        if (GameManager.instance.GetComponent<ViniloStatus>().isTaken == true)
        {
            Vinilo.SetActive(false);
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("LLegue aqui");
            // The item is added on entry, and the object is hidden on the next Update that sees
            // the flag.
            GameManager.instance.AddItem("Vinilo", 1);
            GameManager.instance.GetComponent<ViniloStatus>().isTaken = true;
        }

    }
}
