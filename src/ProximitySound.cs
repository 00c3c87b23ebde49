/*
 * Starts the audio playing but silent. While the player stays inside the circle trigger, volume is
 * scaled by their distance from this object. It resets to zero on entry and exit.
 */
using UnityEngine;

public class ProximitySound : MonoBehaviour
{
    // Start is called before the first frame update

    public AudioSource cascaditaPerrona;
    public CircleCollider2D radioCirculitoCascada;
    void Start()
    {

        cascaditaPerrona.volume = 0;
        cascaditaPerrona.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            cascaditaPerrona.volume = 0;
            
        }
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            

            // This is a linear falloff: volume = 0.5 - 0.5 * distance / radius. With radius 4 and
            // distance 2, volume is 0.25. At the radius it reaches 0.
            cascaditaPerrona.volume = ((Vector2.Distance(transform.position, collision.gameObject.transform.position) - (0)) * -0.5f) / (radioCirculitoCascada.radius - 0) + 0.5f;
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            cascaditaPerrona.volume = 0;
            
        }
    }
}
