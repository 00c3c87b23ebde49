/*
 * Spins a falling ball at 80 degrees per second, counter-clockwise while it moves left and
 * clockwise while it moves right, and destroys it once it is more than 14 units below the camera.
 */
using UnityEngine;

public class BallScript : MonoBehaviour
{
    Rigidbody2D thisRb;
    void Start()
    {
        thisRb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y < Camera.main.transform.position.y - 14)
        {

            Destroy(gameObject);
        }

        // When x velocity is exactly zero, neither branch runs and the ball does not turn.
        if (thisRb.velocity.x < 0)
        {
            transform.Rotate(new Vector3(0, 0, 80) * Time.deltaTime, Space.World);
        }

        if (thisRb.velocity.x > 0)
        {
            transform.Rotate(new Vector3(0, 0, -80) * Time.deltaTime, Space.World);
        }
    }
}
