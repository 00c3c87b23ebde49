using UnityEngine;

/// <summary>
/// Damage from the punch slash; Looper2 sets damage on the prefab before each spawn.
/// </summary>
public class PowerPunch : MonoBehaviour
{
    public float damage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            HealthBarController.instance.TakeDamage(damage);
        }
    }
}
