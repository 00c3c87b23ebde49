/*
 * Supplies the MinaScene hooks for the canyon mine by reading and writing the minaCanyon record on
 * the shared MinasStatus instance: torch positions, spawned minerals and the generated flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class CanyonMina : MinaScene
{
    public override List<Vector3> getTorchesList()
    {
        return MinasStatus.instance.minaCanyon.torches;
    }

    public override List<mineralesClass> getMineralesSpawned()
    {
        return MinasStatus.instance.minaCanyon.minerales;
    }

    public override bool getIfGenerated()
    {
        return MinasStatus.instance.minaCanyon.generatedMinerals;
    }

    public override void setGenerated()
    {
        MinasStatus.instance.minaCanyon.generatedMinerals = true;
    }
}
