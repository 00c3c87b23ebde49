/*
 * Keeps the player inside a circle of radius range around this object. Each frame, when the player
 * is farther away, it moves the boat to a fixed water point, or the player to a land point, and it
 * draws the circle in the editor.
 */
using System;
using UnityEngine;

public class BugFixer : MonoBehaviour
{
    public Color color;
    public Vector3 center;
    public float range;
    public Vector2 emergencyPointOnEarth;
    public Vector2 emergencyPointOnWater;
    
    float distance;
    void Update()
    {
        distance = Vector2.Distance(transform.position, PlayerController.instance.transform.position);
        if (distance > range)
        {
            try 
            {
                // When no object is tagged Boat, FindGameObjectWithTag returns null and this
                // chained call throws, so the catch moves the player onto land instead.
                GameObject.FindGameObjectWithTag("Boat").GetComponent<BoatScript>().Freez(0.3f);
                GameObject.FindGameObjectWithTag("Boat").transform.position = emergencyPointOnWater;
            }
            catch (NullReferenceException)
            {
                PlayerController.instance.transform.position = emergencyPointOnEarth;
            }
        }
    }

    public void CalcularCentro(){
        center.x = transform.position.x;
        center.y = transform.position.y;
        center.z = 0;
    }

    private void OnDrawGizmos() {
        CalcularCentro();
        Gizmos.color = color;
        Gizmos.DrawWireSphere(center, range);
    }
}
