using UnityEngine;
using UnityEngine.UI;

public class StormScript : MonoBehaviour
{
    /// <summary>
    /// Every particle hit costs 10 health, whatever object the particle struck.
    /// </summary>
    private void OnParticleCollision(GameObject other)
    {
        //Generar daño cuando la tormenta colisione con algo
        HealthBarController.instance.TakeDamage(10);
    }
}
