/*
 * Removes this barrier once a collider tagged Boat or Player enters its 2D trigger, but only if
 * that collider's object is named exactly Hidrojet(Clone).
 */
using UnityEngine;

public class BarreraZonaFinal : MonoBehaviour
{
    public Item hidrojet;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Boat") || collision.tag.Equals("Player"))
        {
            if(collision.name.Equals("Hidrojet(Clone)"))
            {
                Destroy(gameObject);
            }
        }
    }
}
