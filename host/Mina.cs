// The mine of the first area, "CrazyJungle_Mina" (the scripts know a mine by "_Mina" in its name): its
// JungleMina, the ore generator over its rectangle, the floor (Wrasp), wall and overWrasp tilemaps, the
// ore tilemap "Minerales" with its mining script, and the door back to CrazyJungle.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly Dictionary<string, Tile> oreTiles = new Dictionary<string, Tile>();
    // One tile per mineral, named after it, shared by the generator and the saved mines.
    public static Tile OreTile(string name)
    {
        if (!oreTiles.TryGetValue(name, out Tile t)) { t = ScriptableObject.CreateInstance<Tile>(); t.name = name; oreTiles[name] = t; }
        return t;
    }

    static void BuildCrazyJungleMina()
    {
        Loader();
        GameObject controller = Make("SceneController", null, typeof(SceneController));
        controller.tag = "SceneController";

        GameObject grid = Make("Grid", null, typeof(Grid));
        Tilemap floor = Make("Wrasp", grid.transform, typeof(Tilemap)).GetComponent<Tilemap>();
        Tilemap wall = Make("Pared", grid.transform, typeof(Tilemap)).GetComponent<Tilemap>();
        Tilemap over = Make("OverWrasp", grid.transform, typeof(Tilemap)).GetComponent<Tilemap>();
        GameObject ore = Make("Minerales", grid.transform, typeof(Tilemap), typeof(TilemapCollider2D));
        Tile ground = ScriptableObject.CreateInstance<Tile>(); ground.name = "Suelo Mina";
        Tile rock = ScriptableObject.CreateInstance<Tile>(); rock.name = "Pared Mina";
        Tile path = ScriptableObject.CreateInstance<Tile>(); path.name = "Camino";
        for (int x = -8; x < 8; x++) for (int y = -9; y < 7; y++) floor.SetTile(new Vector3Int(x, y, 0), ground);
        for (int x = -9; x < 9; x++) { wall.SetTile(new Vector3Int(x, -10, 0), rock); wall.SetTile(new Vector3Int(x, 7, 0), rock); }
        for (int y = -10; y < 8; y++) { wall.SetTile(new Vector3Int(-9, y, 0), rock); wall.SetTile(new Vector3Int(8, y, 0), rock); }
        wall.SetTile(new Vector3Int(4, 4, 0), rock);                       // a rock inside the rectangle: no ore there
        for (int y = -9; y < 7; y++) { over.SetTile(new Vector3Int(-1, y, 0), path); over.SetTile(new Vector3Int(0, y, 0), path); }

        // The ore: its life bar, and each mineral's life, item and XP by the tile's name.
        GameObject bar = Make("MineralLifeBar", null, typeof(Canvas));
        Slider slider = Make("Slider", bar.transform, typeof(Slider)).GetComponent<Slider>();
        bar.GetComponent<Canvas>().enabled = false;
        mineralesScript mining = ore.AddComponent<mineralesScript>();
        mining.canvas = bar.GetComponent<Canvas>();
        mining.slider = slider;
        mining.parpadeoSpeed = 0.2f;
        mining.luck = true;
        mining.mineralsList = new List<mineralesScript.Minerales>
        {
            new mineralesScript.Minerales { name = "Hierrium", life = 20, mineralItem = items["Hierrium"], expOnDestroy = 10 },
            new mineralesScript.Minerales { name = "Tlaloctita", life = 40, mineralItem = items["Tlaloctita"], expOnDestroy = 30 },
        };

        GameObject mina = Make("MinaPrefab", null, typeof(JungleMina));
        JungleMina jungle = mina.GetComponent<JungleMina>();
        jungle.playerPointLight = Make("PlayerPointLight", null, typeof(Light2D));
        jungle.torchPointLight = Hidden(Asset("TorchPointLight", typeof(Light2D)));

        newGeneradorMinas generator = Make("GeneradorMinas", null, typeof(newGeneradorMinas)).GetComponent<newGeneradorMinas>();
        generator.transform.position = new Vector3(0, 2, 0);
        generator.Area = new Vector3(10, 6, 0);
        generator.objSize = 1;
        generator.mineralesTilemap = ore.GetComponent<Tilemap>();
        generator.wallTilemap = wall;
        generator.overWaspTilemap = over;
        generator.wraspTilemap = floor;
        generator.minerales = new List<Tile> { OreTile("Hierrium"), OreTile("Tlaloctita") };
        generator.porcentage = new float[] { 70, 30 };

        Door("Salida Mina", new Vector3(0, -8, 0), new Vector2(2, 1), 1, "CrazyJungle", 3, new Vector3(0, -6, 0));
        MineAnimals(new Vector3(0, -6, 0));
    }
}
