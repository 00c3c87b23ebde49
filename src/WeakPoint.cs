/*
 * Counts player contacts made while the player is airborne, showing hit particles when none are
 * live, and calls Death on the linked Looper once the count reaches hitsToDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeakPoint : MonoBehaviour
{
    public GameObject hitParticles;
    public GameObject looper;
    public Slider slider;
    public int hitsToDestroy;

    [HideInInspector]
    public int currentHits;

    private GameObject hitParticlesInstance;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Contacts while the player is grounded do not count, and each counted entry adds
            // exactly one hit.
            if (PlayerController.instance.playerOnAir)
            {
                currentHits++;

                if (!hitParticlesInstance)
                {
                    hitParticlesInstance = Instantiate(hitParticles, transform.position, Quaternion.identity, transform);
                }
                if (currentHits >= hitsToDestroy)
                {
                    looper.GetComponent<Looper>().Death();
                }
            }
        }
    }
}
