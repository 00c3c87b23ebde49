/*
 * Points the MinaScene hooks at the savannah record in MinasStatus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class SavannahMina : MinaScene
{
    public override List<Vector3> getTorchesList()
    {
        // This returns the stored list itself, so Add and Remove calls by callers change the saved
        // savannah data.
        return MinasStatus.instance.minaSavannah.torches;
    }

    public override List<mineralesClass> getMineralesSpawned()
    {
        return MinasStatus.instance.minaSavannah.minerales;
    }

    public override bool getIfGenerated()
    {
        return MinasStatus.instance.minaSavannah.generatedMinerals;
    }

    public override void setGenerated()
    {
        MinasStatus.instance.minaSavannah.generatedMinerals = true;
    }
}
