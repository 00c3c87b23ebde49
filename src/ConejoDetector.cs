/*
 * Follows the volcanic rabbit and keeps ConejoScritp.inLava true while it is in solid collision
 * contact with a "Lava"-tagged object, logging the tag of every object it touches.
 */
using UnityEngine;

public class ConejoDetector : MonoBehaviour
{
    public ConejoScritp conejo;
    void Start()
    {

    }

    void Update()
    {
        transform.position = conejo.transform.position;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject.tag);
        if (collision.gameObject.tag.Equals("Lava"))
        {
            conejo.inLava = true;

        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject.tag);
        if (collision.gameObject.tag.Equals("Lava"))
        {
            conejo.inLava = false;
        }
    }
}
