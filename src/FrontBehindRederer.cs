/*
 * Switches an object's sprite between its original sorting order and the negative of it. The
 * choice depends on whether the player is above the y position obj had at start. Example: an order
 * of 3 becomes -3 while the player is at or below that y.
 */
using UnityEngine;

public class FrontBehindRederer : MonoBehaviour
{
    public SpriteRenderer objectSpriteRenderer;
    
    public GameObject obj;
    private float comparacion;
    int order;
    int _order;
    // Start is called before the first frame update
    void Start()
    {
        // Captured once in Start. If obj moves later, the comparison does not follow it.
        comparacion = obj.transform.position.y;
        order = objectSpriteRenderer.sortingOrder;
        // With an original order of 0, both branches give 0 and nothing changes.
        _order = order*-1;
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// LateUpdate runs after Update, so it compares against the player's position for the current
    /// frame.
    /// </summary>
    private void LateUpdate()
    {
        if (PlayerController.instance.transform.position.y > comparacion)
        {
            objectSpriteRenderer.sortingOrder = order;
        }
        else
        {
            objectSpriteRenderer.sortingOrder = _order;
        }
    }
}
