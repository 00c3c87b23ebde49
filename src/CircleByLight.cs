/*
 * Dims a 2D light by how close an object tagged Player is to this object inside a circle trigger:
 * entering or leaving sets the light to 0, and while the player stays inside, the intensity falls
 * linearly from 2 at the centre to 0 at the collider's radius.
 */
using UnityEngine;

public class CircleByLight : MonoBehaviour
{

    public UnityEngine.Experimental.Rendering.LWRP.Light2D actualLight;

    public CircleCollider2D radioCirculito;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            actualLight.intensity = 0;
        }

    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            float distance = Vector2.Distance(transform.position, collision.gameObject.transform.position);

            float min = 0f;
            float max = 2f;
            
            float minbound = 0f;
            float maxbound = radioCirculito.radius;

            // With min at 0 this reduces to 2 - 2 * distance / radius; for example, radius 4 and
            // distance 1 give 1.5. A distance beyond the radius gives a negative value.
            actualLight.intensity = (distance - minbound) * (-max - min) / (maxbound - minbound) + max;
        }

    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            actualLight.intensity = 0;
        }

    }
}
