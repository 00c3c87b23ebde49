using UnityEngine;

/// <summary>
/// Stops this object from colliding with the player's CircleCollider2D.
/// </summary>
public class wraspScript : MonoBehaviour
{
    // Start is called before the first frame update
    Transform playerTransform;
    void Start()
    {
        // Needs a Player-tagged object with a CircleCollider2D to exist at Start.
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        Physics2D.IgnoreCollision(playerTransform.GetComponent<CircleCollider2D>(),GetComponent<Collider2D>());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
