/*
 * One cell reached by StructureAnalyzerPro's flood fill. It stores the cell, whether the cell has
 * stopped spreading, and lastDir, the step that created it. The fill does not let a cell step
 * straight back in the opposite of lastDir.
 */
using UnityEngine;

public class Flood
{
    Vector2Int location;
    bool isStagnant;
    public StructureAnalyzerPro.FloodDirections lastDir;

    public Flood(Vector2Int location, bool isStagnant, StructureAnalyzerPro.FloodDirections lastDir)
    {
        this.location = location;
        this.isStagnant = isStagnant;
        this.lastDir = lastDir;
    }

    public bool IsStagnant()
    {
        return isStagnant;
    }

    public Vector2Int GetLocation()
    {
        return location;
    }

    public void SetStagnant(bool isStagnant)
    {
        this.isStagnant = isStagnant;
    }
}
