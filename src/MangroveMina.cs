/*
 * Points the MinaScene hooks at the mangrove record in MinasStatus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class MangroveMina : MinaScene
{
    public override List<Vector3> getTorchesList()
    {
        // This returns the stored list itself, so Add and Remove calls by callers change the saved
        // mangrove data.
        return MinasStatus.instance.minaMangrove.torches;
    }

    public override List<mineralesClass> getMineralesSpawned()
    {
        return MinasStatus.instance.minaMangrove.minerales;
    }
    
    public override bool getIfGenerated()
    {
        return MinasStatus.instance.minaMangrove.generatedMinerals;
    }

    public override void setGenerated()
    {
        MinasStatus.instance.minaMangrove.generatedMinerals = true;
    }

}
