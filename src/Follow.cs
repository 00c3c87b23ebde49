using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Follow : MonoBehaviour {
    //  denotes the parent object
    public Rigidbody2D dadRigidbody;
    new private Rigidbody2D rigidbody;
    Vector2 diff;
    // Start is called before the first frame update
    void Start() {
        rigidbody = GetComponent<Rigidbody2D>();
        // The offset to the parent is taken once at start and kept fixed afterwards.
        diff = rigidbody.position - dadRigidbody.position;
    }

    // Update is called once per frame
    void Update() {
        // Moves through the rigidbody so physics interpolation and collisions still apply.
        rigidbody.MovePosition(dadRigidbody.position + diff);
    }
}
