/*
 * Moves a projectile each frame toward target at speed units per second and destroys it, leaving
 * an optional destroyObject effect, once it stops moving or touches anything not tagged Player.
 */
using UnityEngine;

public class Bullet_v1 : MonoBehaviour
{
    private bool GO;
    public float speed;
    public Vector3 target;
    private Vector3 lastPos;
    private Vector3 currentPos;

    public GameObject destroyObject; //partilces

    // Start is called before the first frame update
    void Start() {
        GO = true;
    }

    // Update is called once per frame
    void Update()
    {
        // This is the position before this frame's move. If the move leaves it unchanged, the
        // bullet has reached target or cannot move, and is destroyed below.
        currentPos = transform.position;

        if (GO) {
            transform.position = Vector2.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }

        lastPos = currentPos;

        if (lastPos == transform.position) {

            if (destroyObject) {
                // The effect is placed at z 0, whatever the bullet's z.
                Instantiate(destroyObject, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
            }

            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {

        // Contact with a Player-tagged object leaves the bullet alive; any other collider ends it.
        if (!collision.gameObject.CompareTag("Player")) {

            if (destroyObject) {
                Instantiate(destroyObject, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
            }

            Destroy(gameObject);

        }

       

    }
}
