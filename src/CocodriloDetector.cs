/*
 * Follows the crocodile each frame and reports contact with "Water"-tagged objects, from both
 * triggers and solid collisions, to CocodriloScript.Swim, so the "swim" animator flag tracks
 * whether it is in water.
 */
using UnityEngine;

public class CocodriloDetector : MonoBehaviour
{
    public CocodriloScript cocodrilo;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the detector on top of the crocodile so its colliders test the crocodile's current
        // spot.
        transform.position = cocodrilo.transform.position;
    }

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag.Equals("Water"))

        {
            cocodrilo.Swim(true);
        }
	}

    void OnTriggerExit2D(Collider2D collision)
	{
        if(collision.gameObject.tag.Equals("Water"))
        {
            cocodrilo.Swim(false);
        }
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Water"))

        {
            cocodrilo.Swim(true);
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Water"))
        {
            cocodrilo.Swim(false);
        }
    }
}
