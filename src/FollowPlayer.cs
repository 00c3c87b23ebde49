using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class FollowPlayer : MonoBehaviour {
    private Rigidbody2D followRigidbody;
    new private Rigidbody2D rigidbody;
    Vector2 diff;
    // Start is called before the first frame update
    void Start() {
        rigidbody = GetComponent<Rigidbody2D>();
        // The player is found here first, so the offset to it is taken once at start, as Follow does.
        followRigidbody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        diff = rigidbody.position - followRigidbody.position;
    }

    // Update is called once per frame
    void Update() {

        if (followRigidbody) {
            rigidbody.MovePosition(followRigidbody.position + diff);
        }
        else {
            // Looks up the player again whenever the reference is lost, for example after the
            // player object is replaced.
            followRigidbody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        }


    }
}
