/*
 * Marks the object's spot in the Scene view: each gizmo draw copies its x and y into center, with
 * z zero, and draws a 0.5-radius wire sphere.
 */
using NaughtyAttributes;
using UnityEngine;

public class InitialPlayerZone : MonoBehaviour
{
    public Color color;
    public Vector3 center;



    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CalcularCentro()
    {
        center.x = transform.position.x;
        center.y = transform.position.y;
        center.z = 0;
    }
    void OnDrawGizmos()
    {
        CalcularCentro();

        Gizmos.color = color;
        Gizmos.DrawWireSphere(center, 0.5f);
    }
}
