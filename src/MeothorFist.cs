/*
 * Projectile that moves in a straight line at 20 units per second in the direction set by one of
 * the Attack methods, and destroys itself after 4 seconds.
 */
using UnityEngine;

public class MeothorFist : MonoBehaviour
{
    private Rigidbody2D thisRb;
    private float timer;
    bool timerReached;
    private float Direction;
    private void Update()
    {
        if (!timerReached)
        {
            timer += Time.deltaTime * 1;
        }
        if (!timerReached && timer > 4)
        {
            Destroy(this.gameObject);
        }
    }

    public void AttackFromUp()
    {
        // Each Attack method fetches the Rigidbody2D itself, so it works when called right after
        // Instantiate, before Start has run.
        thisRb = GetComponent<Rigidbody2D>();
        thisRb.velocity = new Vector2(0, -20f);
    }

    public void AttackFromDown()
    {
        thisRb = GetComponent<Rigidbody2D>();
        thisRb.velocity = new Vector2(0, 20f);
    }

    public void AttackFromLeft()
    {
        thisRb = GetComponent<Rigidbody2D>();
        thisRb.velocity = new Vector2(20f, 0);
    }

    public void AttackFromRight()
    {
        thisRb = GetComponent<Rigidbody2D>();
        thisRb.velocity = new Vector2(-20f, 0);
    }
}
