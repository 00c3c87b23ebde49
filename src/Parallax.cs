/*
 * Moves an object by a per-axis fraction of the camera's movement, for layered background depth.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    Vector2 startpos;
    public Vector2 parallaxEffect;
    public GameObject cam;

    Vector2 dist;
    float distX;
    float distY;
    void Start()
    {
        // These steps reduce to startpos = own position − camera position × parallaxEffect. Update
        // therefore places the object at its start plus the camera's displacement times the
        // factor: 0.5 with a 10-unit camera move shifts it 5.
        dist = new Vector2(transform.position.x - cam.transform.position.x, transform.position.y - cam.transform.position.y);

        distX = cam.transform.position.x * parallaxEffect.x;
        distY = cam.transform.position.y * parallaxEffect.y;

        startpos = new Vector2(cam.transform.position.x - transform.position.x, cam.transform.position.y - transform.position.y);
        startpos = new Vector2(transform.position.x + startpos.x - distX, transform.position.y + startpos.y - distY);

        startpos = new Vector2(startpos.x + dist.x, startpos.y + dist.y);

    }

    // Update is called once per frame
    void Update()
    {  
      try{
         distX = cam.transform.position.x * parallaxEffect.x;
        distY = cam.transform.position.y * parallaxEffect.y;

        transform.position = new Vector3(startpos.x + distX, startpos.y + distY, 0);
      }catch(UnassignedReferenceException){
          cam = GameObject.FindGameObjectWithTag("MainCamera");
      }
    }
}
