/*
 * Points the MinaScene hooks at the mountains record in MinasStatus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class MountainsMina : MinaScene
{
    public override List<Vector3> getTorchesList()
    {
        // This returns the stored list itself, so Add and Remove calls by callers change the saved
        // mountains data.
        return MinasStatus.instance.minaMountains.torches;
    }

    public override List<mineralesClass> getMineralesSpawned()
    {
        return MinasStatus.instance.minaMountains.minerales;
    }

    public override bool getIfGenerated()
    {
        return MinasStatus.instance.minaMountains.generatedMinerals;
    }

    public override void setGenerated()
    {
        MinasStatus.instance.minaMountains.generatedMinerals = true;
    }
}
