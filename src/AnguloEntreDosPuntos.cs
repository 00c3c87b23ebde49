/*
 * Gives the angle in degrees, from -180 to 180, of the vector from p2 to p1, measured from the
 * positive x axis.
 */
using UnityEngine;

public class AnguloEntreDosPuntos : MonoBehaviour
{
    public static float CalcularAngulo(Vector3 p1, Vector3 p2)
    {
        var deltaDistancia = p1 - p2;
        deltaDistancia.Normalize();

        return Mathf.Atan2(deltaDistancia.y, deltaDistancia.x)*Mathf.Rad2Deg;
    }
}
