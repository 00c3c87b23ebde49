// "ZonaFinal", which the Hidrojet reaches from the open sea past the barrier: the water that the boat
// comes in on, the shore it lands at, the five stone spots (tagged "Spot") that take the tech stones,
// and the FinalDoor behind them that starts the Final battle.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    // The stones as their spots show them, in StoneSpot's order of its stones list.
    static readonly string[] techStones = { "Quantumstone", "Elderstone", "Ozeanstone", "Powerstone", "Hiverstone" };
    static List<GameObject> placedStones;

    static void BuildZonaFinal()
    {
        // The water west of x 5, where the sea door lands the boat, and the land east of it.
        Area(0, new Vector3(10, 10, 0), new BoundsInt(-20, 0, 0, 25, 20, 1));
        Door("A MarAbierto", new Vector3(-15, 10, 0), new Vector2(2, 10), 1, "MarAbierto", 1, new Vector3(-10, 10, 0))
            .GetComponent<SceneTransition>().zone.GetComponent<RectTransform>().sizeDelta = new Vector2(1, 1);
        Shore(new Vector2(5.25f, 10), new Vector2(0.5f, 20));

        if (placedStones == null)
        {
            placedStones = new List<GameObject>();
            foreach (string stone in techStones)
            {
                GameObject shown = Asset(stone, typeof(SpriteRenderer), typeof(BoxCollider2D));
                shown.GetComponent<SpriteRenderer>().sprite = Art(stone);
                placedStones.Add(shown);
            }
        }
        // The spots in an arc before the door; inside one, Q places the stones.
        Vector3[] spots = { new Vector3(12, 13, 0), new Vector3(16, 15, 0), new Vector3(20, 16, 0), new Vector3(24, 15, 0), new Vector3(28, 13, 0) };
        for (int i = 0; i < spots.Length; i++)
        {
            GameObject spot = Make("StoneSpot" + (i + 1), null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(StoneSpot));
            spot.tag = "Spot";
            spot.transform.position = spots[i];
            spot.GetComponent<BoxCollider2D>().isTrigger = true;
            spot.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
            spot.GetComponent<StoneSpot>().nStone = i;
            spot.GetComponent<StoneSpot>().stonesObj = placedStones;
        }

        GameObject door = Make("FinalDoor", null, typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D), typeof(FinalDoor));
        door.transform.position = new Vector3(20, 20, 0);
        door.GetComponent<BoxCollider2D>().isTrigger = true;
        door.GetComponent<BoxCollider2D>().size = new Vector2(4, 2);
        door.GetComponent<FinalDoor>().BattleResults = BattleResultPrefab();
    }

    // A shore as CrazyJungle's: a strip of "Water" that stops the player on foot and a collider on the
    // Wrasp tilemap that a boat lands at.
    static void Shore(Vector2 at, Vector2 size)
    {
        GameObject wrasp = GameObject.Find("Wrasp");
        GameObject water = Make("Water", wrasp.transform.parent, typeof(BoxCollider2D));
        water.tag = "Water";
        water.GetComponent<BoxCollider2D>().offset = at;
        water.GetComponent<BoxCollider2D>().size = size;
        wrasp.AddComponent<wraspScript>();
        BoxCollider2D shore = wrasp.AddComponent<BoxCollider2D>();
        shore.offset = at;
        shore.size = size;
    }
}
