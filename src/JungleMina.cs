/*
 * Points the MinaScene hooks at the jungle record in MinasStatus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class JungleMina : MinaScene
{
    public override List<Vector3> getTorchesList()
    {
        // This returns the stored list itself, so Add and Remove calls by callers change the saved
        // jungle data.
        return MinasStatus.instance.minaJungle.torches;
    }

    public override List<mineralesClass> getMineralesSpawned()
    {
        return MinasStatus.instance.minaJungle.minerales;
    }

    public override bool getIfGenerated()
    {
        return MinasStatus.instance.minaJungle.generatedMinerals;
    }

    public override void setGenerated()
    {
        MinasStatus.instance.minaJungle.generatedMinerals = true;
    }
}
