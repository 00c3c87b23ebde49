// The first area, where a new game starts: the start zone, the tree, rock and grass, the wood and rocks, the building plot
// and its tilemaps, the door south to the mine, the water shore and the door east to the open sea, the loopers to the north-west and the door north to Iceland,
// and the animals and trap plants to the south-west.
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildCrazyJungle()
    {
        Area(40, new Vector3(390, 420, 0), new BoundsInt(400, 380, 0, 10, 10, 1));
        BuildingPlot(GameObject.Find("Exterior").GetComponent<Tilemap>(), 394, 408, 8, 10);

        Gatherable("Arbol", new Vector3(393, 420, 0), "Hacha", false, "Madera");
        Gatherable("Roca", new Vector3(387, 420, 0), "Pico", true, "Piedra");
        Gatherable("Pasto", new Vector3(390, 423, 0), "Hacha", false, "Semillas").GetComponent<DestruibleObject>().esPasto = true;
        // A wood and a patch of rocks south-west of the start, below the villagers and east of the animals.
        for (int i = 0; i < 25; i++) Gatherable("Arbol (" + (i + 1) + ")", new Vector3(364 + i % 5 * 4, 392 + i / 5 * 3, 0), "Hacha", false, "Madera");
        for (int i = 0; i < 10; i++) Gatherable("Roca (" + (i + 1) + ")", new Vector3(366 + i % 5 * 4, 386 + i / 5 * 3, 0), "Pico", true, "Piedra");

        Door("Entrada Mina", new Vector3(390, 410, 0), new Vector2(2, 1), 3, "CrazyJungle_Mina", 1, new Vector3(390, 412.5f, 0));
        Sea();
        Enemies(new Vector3(370, 440, 0), 1);
        ElderStone(new Vector3(405, 425, 0));
        CrazyJungleVillagers();
        Door("A Iceland", new Vector3(390, 430, 0), new Vector2(4, 2), 1, "Iceland", 2, new Vector3(390, 426, 0));
        JungleAnimals();

        // Fireflies over the grass by night, each particle with its light.
        GameObject fireflies = Asset("Luciernagas", typeof(ParticleSystem), typeof(AddLight));
        fireflies.GetComponent<AddLight>().light = Asset("Luz", typeof(Light2D));
        GameObject spot = Make("Luciernagas Spot", null, typeof(FirefliesSpot));
        spot.transform.position = new Vector3(385, 425, 0);
        spot.GetComponent<FirefliesSpot>().luciernagas = fireflies;
        CrazyJungleEffects();
    }

    // Buildable ground, with the house trigger over it that opens doors and hides roofs.
    static void BuildingPlot(Tilemap ground, int x0, int y0, int width, int height)
    {
        ground.GetComponent<BuildableZone>().buildableZone = true;
        Tile grass = ScriptableObject.CreateInstance<Tile>();
        grass.name = "Tierra";
        for (int x = x0; x < x0 + width; x++) for (int y = y0; y < y0 + height; y++) ground.SetTile(new Vector3Int(x, y, 0), grass);
        GameObject house = Make("Casa", null, typeof(BoxCollider2D), typeof(EstructureEntry), typeof(HideRoof));
        house.transform.position = new Vector3(x0 + width / 2f, y0 + height / 2f, 0);
        house.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
        house.GetComponent<BoxCollider2D>().isTrigger = true;
        house.GetComponent<EstructureEntry>().text = textPrefab;
    }

    // A tree, rock or patch of grass: worn down by the tool whose tag it takes, it drops its material.
    static GameObject Gatherable(string name, Vector3 position, string tool, bool miningLuck, string drop)
    {
        GameObject go = Make(name, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
        go.transform.position = position;
        go.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        GameObject bar = Make("LifeBar", go.transform, typeof(Canvas));
        Make("Slider", bar.transform, typeof(Slider));
        DestruibleObject target = go.AddComponent<DestruibleObject>();
        target.canvas = bar.GetComponent<Canvas>();
        target.slider = bar.GetComponentInChildren<Slider>();
        target.life = 20;
        target.expOnDestroy = 20;
        target.damageTag = tool;
        target.isTrigger = true;
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        target.luck = miningLuck;
        target.instasiteObjectAfterDestroy = drop != null;
        if (drop != null) target.objAfterDestroy.Add(items[drop].gameObject);
        return go;
    }
}
