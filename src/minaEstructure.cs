/*
 * Stored state of one mine: ore cells to paint, torch positions, and whether ore was generated.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class minaEstructure
{
    public List<mineralesClass> minerales = new List<mineralesClass>();


    public List<Vector3> torches = new List<Vector3>();

    public bool generatedMinerals = false;

}
