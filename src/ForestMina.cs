/*
 * Supplies the MinaScene hooks for the forest mine by reading and writing the minaForest record on
 * the shared MinasStatus instance: torch positions, spawned minerals and the generated flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForestMina : MinaScene
{
    public override List<Vector3> getTorchesList()
    {
        return MinasStatus.instance.minaForest.torches;
    }

    public override List<mineralesClass> getMineralesSpawned()
    {
        return MinasStatus.instance.minaForest.minerales;
    }

    public override bool getIfGenerated()
    {
        return MinasStatus.instance.minaForest.generatedMinerals;
    }

    public override void setGenerated()
    {
        MinasStatus.instance.minaForest.generatedMinerals = true;
    }
}
