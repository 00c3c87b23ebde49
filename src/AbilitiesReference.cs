/*
 * Holds per-category flags as fixed-length bool arrays and exposes the first started instance
 * through the static instance field.
 */
using UnityEngine;

public class AbilitiesReference : MonoBehaviour
{
    public static AbilitiesReference instance;

    public bool[] mine = new bool[3];
    public bool[] naturalR = new bool[3]; //natural resources
    public bool[] materials = new bool[2];
    public bool[] tools = new bool[2];
    public bool[] microchips = new bool[3];
    public bool[] overcloking = new bool[4];
    public bool[] energyTank = new bool[3];


    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Start replaces any arrays set in the Inspector with new all-false arrays of the same
        // lengths, so every flag begins false each time the component starts.
        mine = new bool[3];
        naturalR = new bool[3];
        materials = new bool[2];
        tools = new bool[2];
        microchips = new bool[3];
        overcloking = new bool[4];
        energyTank = new bool[3];

    }

    void Update()
    {

    }
}
