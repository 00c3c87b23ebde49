using UnityEngine;

/// <summary>
/// Holds the items an NPC asks the player to find.
/// </summary>
public class NpcObjectMission : MonoBehaviour
{
    public Item[] objectsTofind;
    public int numberofdifferentitems;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
