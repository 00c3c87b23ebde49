/*
 * Shows or hides the ground, rocks and OzeanStone objects as a set. At Start it reads the active
 * flag stored in OzeanStoneStatus on the GameManager. playerOnBoard turns true when a
 * Player-tagged collider enters while the set is active, and turns false when a Boat-tagged one
 * exits. Both Activar and Desactivar also clear it.
 */
using UnityEngine;

public class OceanStoneContainer : MonoBehaviour
{
    public GameObject OzeanStone;
    public Vector2 offset;

    public GameObject water;
    public GameObject ground;
    public GameObject rocks;

    public bool playerOnBoard;

    bool active;
    private void Start()
    {
        active = GameManager.instance.GetComponent<OzeanStoneStatus>().active;
        // Only the active case is applied here. When the flag is false, the objects keep whatever
        // state the scene gave them.
        if (active)
        {
            Activar();
        }
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player") && active)
        {
            playerOnBoard = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Boat") && active)
        {
            playerOnBoard = false;
        }
    }

    public void Activar()
    {
        ground.SetActive(true);
        rocks.SetActive(true);

        // Unity throws MissingReferenceException when the referenced object has been destroyed.
        // Catching it lets the rest of the method still run.
        try
        {
            OzeanStone.SetActive(true);
        }
        catch (MissingReferenceException){ }

        active = true;
        playerOnBoard = false;
    }

    public void Desactivar()
    {
        ground.SetActive(false);
        rocks.SetActive(false);

        try
        {
            OzeanStone.SetActive(false);
        }
        catch (MissingReferenceException) { }

        active = false;
        playerOnBoard = false;
    }
}
