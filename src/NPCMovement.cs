/*
 * Moves an NPC by random walk. It walks in one of four directions for up to walkTime seconds, then
 * stands still for waitTime seconds, then picks a new direction. If walkZone is set, the NPC also
 * stops when it passes the edge of that zone's bounds.
 */
using UnityEngine;

public class NPCMovement : MonoBehaviour
{
    public float speed;

    private Rigidbody2D Body;
    public bool IsWalking;
    public float walkTime;
    public float waitTime;

    public float walkCounter;
    public float waitCounter;

    int walkDirection;

    public Collider2D walkZone;
    private Vector2 minWalkPoint;
    private Vector2 maxWalkPoint;

    private bool hasLimitZone;



    // Start is called before the first frame update
    void Start()
    {
        Body = GetComponent<Rigidbody2D>();

        waitCounter = waitTime;
        walkCounter = walkTime;

        // The bounds are read once here, so moving or resizing the zone later does not change the
        // limits.
        if (walkZone != null)
        {
            minWalkPoint = walkZone.bounds.min;
            maxWalkPoint = walkZone.bounds.max;

            hasLimitZone = true;
        }
        ChooseDirection();
    }

    // Update is called once per frame
    void Update()
    {
        if (IsWalking)
        {
            walkCounter -= Time.deltaTime;
            // Direction 0 is up, 1 is down, 2 is right and 3 is left.
            switch (walkDirection)
            {
                case 0:
                    Body.velocity = new Vector2(0, speed);

                    // The edge check runs after the move, so the NPC stops only once it is past
                    // the edge. If the next random direction heads further out, that walk stops on
                    // its first frame.
                    if (hasLimitZone && transform.position.y > maxWalkPoint.y)
                    {
                        IsWalking = false;
                        waitCounter = waitTime;
                    }
                    break;

                case 1:
                    Body.velocity = new Vector2(0, -speed);

                    if (hasLimitZone && transform.position.y < minWalkPoint.y)
                    {
                        IsWalking = false;
                        waitCounter = waitTime;
                    }
                    break;

                case 2:
                    Body.velocity = new Vector2(speed, 0);

                    if (hasLimitZone && transform.position.x > maxWalkPoint.x)
                    {
                        IsWalking = false;
                        waitCounter = waitTime;
                    }
                    break;

                case 3:
                    Body.velocity = new Vector2(-speed, 0);

                    if (hasLimitZone && transform.position.x < minWalkPoint.x)
                    {
                        IsWalking = false;
                        waitCounter = waitTime;
                    }
                    break;
            }
            // The timer ends a walk even inside the zone; for example, a walkTime of 2 means about
            // two seconds of movement.
            if (walkCounter < 0)
            {
                IsWalking = false;
                waitCounter = waitTime;
            }
        }

        else
        {
            waitCounter -= Time.deltaTime;
            // Velocity is set to zero on each waiting frame so the body does not drift while idle.
            Body.velocity = Vector2.zero;

            if (waitCounter < 0)
            {
                ChooseDirection();
            }
        }
    }

    public void ChooseDirection()
    {
        // The integer Range excludes its upper bound, so this yields 0 to 3, one value for each
        // case.
        walkDirection = Random.Range(0, 4);
        IsWalking = true;
        walkCounter = walkTime;
    }
}
