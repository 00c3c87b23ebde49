/*
 * Holds the player's energy and its maximum. Only the first instance to start becomes the static
 * instance.
 */
using UnityEngine;

public class PlatformPlayerStats : MonoBehaviour
{
    public float Energy;

    public float maxEnergy;

    public static PlatformPlayerStats instance;

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
