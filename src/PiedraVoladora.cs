/*
 * Moves a rigidbody in a circle around the object tagged Pivot. Update calls OrbitateTarget every
 * frame, and a coroutine picks a new radius and angular speed every 10 seconds. When the stone has
 * drifted off the ring, it first steers back toward it.
 */
using System.Collections;
using UnityEngine;

public class PiedraVoladora : MonoBehaviour
{
    public float speed;
    public float angularSpeed;
    public float radius;

    private Rigidbody2D rigidbody;
    private Transform target;

    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        target = GameObject.FindGameObjectWithTag("Pivot").transform;

        StartCoroutine(ChangeRadius());
    }

    void Update()
    {
        OrbitateTarget(target, radius, angularSpeed);
    }


    public virtual void OrbitateTarget(Transform target, float radius, float rotationSpeed = 80.0f)
    {
        // The stone orbits only within 1.5 units of the ring, for example between 8.5 and 11.5 for
        // a radius of 10. Otherwise it heads for the point directly above the pivot at radius
        // distance.
        if (Vector2.Distance(rigidbody.position, target.position) >= radius - 1.5f &&
            Vector2.Distance(rigidbody.position, target.position) <= radius + 1.5f)
        {
            transform.RotateAround(target.position, new Vector3(0, 0, 1), rotationSpeed * Time.deltaTime);

            // RotateAround has already moved the transform along the circle. This projects that
            // point back onto the radius and reaches it through MovePosition, limited by speed,
            // and the rotation reset undoes the spin that RotateAround added.
            Vector2 desiredPosition = (Vector2)(transform.position - target.position).normalized * radius +
                                      (Vector2)target.position;
            MoveToDirection(desiredPosition);

            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            MoveToDirection(new Vector2(target.position.x, target.position.y + radius));
        }
    }

    public virtual bool MoveToDirection(Vector2 direction)
    {
        rigidbody.MovePosition(Vector2.MoveTowards(rigidbody.position, direction, speed * Time.deltaTime));
        return false;
    }

    IEnumerator ChangeRadius()
    {
        yield return new WaitForSeconds(10);
        // The int form of Random.Range excludes its maximum, so the radius runs from 5 to 29 and
        // the angular speed from 200 to 349 degrees per second.
        radius = Random.Range(5, 30);
        angularSpeed = Random.Range(200, 350);

        StartCoroutine(ChangeRadius());
    }
}
