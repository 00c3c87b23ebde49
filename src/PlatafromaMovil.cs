/*
 * Moves a platform back and forth between where it starts and a target transform, at speed units
 * per second. Start detaches the target so it no longer moves with a parent and records both ends.
 */
using UnityEngine;

public class PlatafromaMovil : MonoBehaviour
{

    public Transform target;
    private Vector3 start;
    private Vector3 end;

    [Range(0, 20)]
    public int speed;
    float fixedSpeed;



    void FixedUpdate()
    {
        if (target != null)
        {
            fixedSpeed = speed * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, target.position, fixedSpeed);
        }

        if (target != null && transform.position == target.position)
        {
            // On arrival, the target marker itself moves: reaching end sends it to start, and
            // reaching start sends it to end.
            target.position = target.position == start ? end : start;

        }
    }

    void Start()
    {
        if (target != null)
        {
            target.parent = null;
            start = transform.position;
            end = target.position;
        }
    }
}
