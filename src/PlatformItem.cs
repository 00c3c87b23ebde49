/*
 * A pickup that, when the player touches it, adds 15 energy, ends any slow, destroys every
 * slow-particle object and then destroys itself.
 */
using UnityEngine;

public class PlatformItem : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Platform Player"))
        {
            Healthcontroller.instance.AddEnergy(15);
            if (PlatformPlayerController.instance.realentizado)
            {
                PlatformPlayerController.instance.realentizado = false;
                foreach (GameObject item in GameObject.FindGameObjectsWithTag("realentizadoparticles"))
                {
                    Destroy(item);
                }
            }
            Destroy(gameObject);
        }
    }
}
