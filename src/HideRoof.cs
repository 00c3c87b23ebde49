/*
 * Fades the roof tilemap out and makes wall tilemaps translucent while the player is inside this
 * trigger and building mode is off, and restores them otherwise. Trigger callbacks set the
 * playerInside flag, and Update applies one of the two looks every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

public class HideRoof : MonoBehaviour
{
    bool playerInside;
    bool alreadyHide;
    bool alreadyShowing;

	private void Update()
	{
        // Building mode overrides the trigger, so the roof stays visible while building even with
        // the player inside.
        if (BuildingModeScript.instance.buildingMode)
        {
            playerInside = false;
        }

        if (playerInside)
        {
            Hide();
        } else
        {
            NotHide();
        }
	}

	private void OnTriggerStay2D(Collider2D collision)
	{
        if (collision.CompareTag("Player"))
        {
            if (!BuildingModeScript.instance.buildingMode)
            {
                playerInside = true;
            }
        }
	}

    /// <summary>
    /// Only the first object tagged "roofTile" is changed, but every object tagged "wallTile" is.
    /// The roof gets alpha 0 and the walls get alpha 50 of 255.
    /// </summary>
    void Hide()
    {
        GameObject roof = GameObject.FindGameObjectWithTag("roofTile");
        Tilemap roofMap = roof.GetComponent<Tilemap>();
        roofMap.color = new Color(0, 0, 0, 0);
        List<GameObject> walfsMaps = new List<GameObject>(GameObject.FindGameObjectsWithTag("wallTile"));
        foreach (GameObject wall in walfsMaps)
        {
            Tilemap map = wall.GetComponent<Tilemap>();
            map.color = new Color32(255, 255, 255, 50);
        }
    }

    /// <summary>
    /// Resets the same tilemaps to opaque white. Because Update calls this every frame while the
    /// player is outside, any other tint on these tilemaps is overwritten.
    /// </summary>
    void NotHide()
    {
        GameObject roof = GameObject.FindGameObjectWithTag("roofTile");
        Tilemap roofMap = roof.GetComponent<Tilemap>();
        roofMap.color = Color.white;
        List<GameObject> walfsMaps = new List<GameObject>(GameObject.FindGameObjectsWithTag("wallTile"));
        foreach (GameObject wall in walfsMaps)
        {
            Tilemap map = wall.GetComponent<Tilemap>();
            map.color = Color.white;
        }
    }

	private void OnTriggerExit2D(Collider2D collision)
	{
        if (collision.CompareTag("Player"))
        {
            playerInside = false;
        }
	}

}
