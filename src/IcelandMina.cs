/*
 * Supplies the MinaScene hooks for the iceland mine by reading and writing the minaIceland record
 * on the shared MinasStatus instance: the generated flag, spawned minerals and torch positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class IcelandMina : MinaScene
{
    public override bool getIfGenerated()
    {
        return MinasStatus.instance.minaIceland.generatedMinerals;
    }

    public override List<mineralesClass> getMineralesSpawned()
    {
        return MinasStatus.instance.minaIceland.minerales;
    }

    public override List<Vector3> getTorchesList()
    {
        return MinasStatus.instance.minaIceland.torches;
    }

    public override void setGenerated()
    {
        MinasStatus.instance.minaIceland.generatedMinerals = true;
    }
}
