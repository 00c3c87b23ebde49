/*
 * Moves this object by a fixed fraction of the camera's movement on each axis to give a parallax
 * effect. Start stores a base position from where the object and camera start, and Update adds the
 * scaled camera position to that base every frame.
 */
using UnityEngine;

public class AutoParallax : MonoBehaviour
{
    Vector2 startpos;
    public Vector2 parallaxEffect;
    GameObject cam;
    Vector2 dist;
    float distX;
    float distY;

    private void Start() 
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        dist = new Vector2(transform.position.x - cam.transform.position.x, transform.position.y - cam.transform.position.y);
        distX = cam.transform.position.x * parallaxEffect.x;
        distY = cam.transform.position.y * parallaxEffect.y;
        // The three assignments reduce to startpos = object start − camera start × parallaxEffect,
        // so the first Update leaves the object where it was placed.
        startpos = new Vector2(cam.transform.position.x - transform.position.x, cam.transform.position.y - transform.position.y);
        startpos = new Vector2(transform.position.x + startpos.x - distX, transform.position.y + startpos.y - distY);
        startpos = new Vector2(startpos.x + dist.x, startpos.y + dist.y);
    }

    private void Update() 
    {
        try
        {
            distX = cam.transform.position.x * parallaxEffect.x;
            distY = cam.transform.position.y * parallaxEffect.y;

            // Example: with parallaxEffect.x = 0.5, a camera 4 units right of its start puts the
            // object 2 units right of its own start. The z value is forced to 0.
            transform.position = new Vector3(startpos.x + distX, startpos.y + distY, 0);

        }
        catch (UnassignedReferenceException)
        {
            // If reading cam throws UnassignedReferenceException, the camera is looked up again by
            // tag and that frame's move is skipped.
            cam = GameObject.FindGameObjectWithTag("MainCamera");
        }
        
    }
}
