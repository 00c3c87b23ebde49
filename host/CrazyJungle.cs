// The first area, where a new game starts: the start zone, the tree, rock and grass, the building plot
// and its tilemaps, and the water shore.
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildCrazyJungle()
    {
        GameLoader loader = Make("GameLoader", null, typeof(GameLoader)).GetComponent<GameLoader>();
        loader.player = player;
        loader.player_UI = playerUI;
        loader.camera = camera;
        loader.gameManager = gameManager;

        GameObject controller = Make("SceneController", null, typeof(SceneController));
        controller.tag = "SceneController";
        controller.GetComponent<SceneController>().puntosRE = 40;

        GameObject zone = Make("Initial Player Zone", null, typeof(InitialPlayerZone));
        zone.tag = "InitialPlayerZone";
        zone.transform.position = new Vector3(390, 420, 0);
        loader.initialPlayerZone = zone.GetComponent<InitialPlayerZone>();

        GameObject grid = Make("Grid", null, typeof(Grid));
        foreach (string n in new[] { "Exterior", "Floor", "Wall", "Roof", "Wall Border", "Doors", "Wall View" })
            Make(n, grid.transform, typeof(Tilemap), typeof(BuildableZone)).tag = n == "Roof" ? "roofTile" : n.StartsWith("Wall") ? "wallTile" : "Untagged";
        BuildingPlot(GameObject.Find("Exterior").GetComponent<Tilemap>(), 394, 408, 8, 10);
        GameObject wrasp = Make("Wrasp", grid.transform, typeof(Tilemap));
        wrasp.tag = "Wrasp";
        Tilemap water = wrasp.GetComponent<Tilemap>();
        Tile waterTile = ScriptableObject.CreateInstance<Tile>();
        waterTile.name = "Agua";
        for (int x = 400; x < 410; x++) for (int y = 380; y < 390; y++) water.SetTile(new Vector3Int(x, y, 0), waterTile);

        Gatherable("Arbol", new Vector3(393, 420, 0), "Hacha", false, "Madera");
        Gatherable("Roca", new Vector3(387, 420, 0), "Pico", true, "Piedra");
        Gatherable("Pasto", new Vector3(390, 423, 0), "Hacha", false, null).GetComponent<DestruibleObject>().esPasto = true;

        GameObject light = Make("Global Light", null, typeof(Light2D), typeof(Sun));
        light.tag = "GlobalLight";

        // Fireflies over the grass by night, each particle with its light.
        GameObject fireflies = Asset("Luciernagas", typeof(ParticleSystem), typeof(AddLight));
        fireflies.GetComponent<AddLight>().light = Asset("Luz", typeof(Light2D));
        GameObject spot = Make("Luciernagas Spot", null, typeof(FirefliesSpot));
        spot.transform.position = new Vector3(385, 425, 0);
        spot.GetComponent<FirefliesSpot>().luciernagas = fireflies;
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
        target.luck = miningLuck;
        target.instasiteObjectAfterDestroy = drop != null;
        if (drop != null) target.objAfterDestroy.Add(items[drop].gameObject);
        return go;
    }
}
