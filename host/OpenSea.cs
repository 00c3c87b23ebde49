// The sea: CrazyJungle's shore and its door east to the open sea, the open-sea scene "MarAbierto" that
// OpenSeaManager lays out from the side the boat came in by, with the shark, the BugFixer and the barrier
// that lets only the Hidrojet on to "ZonaFinal" (host/ZonaFinal.cs).
using UnityEngine;

public static partial class Scenes
{
    static GameObject seaExit, stoneWall;

    // A boat, named as its item: the player boards it with Y and steers it.
    static GameObject MakeBoat(string name, int speed)
    {
        GameObject go = Asset(name, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(BoatScript));
        go.tag = "Boat";
        go.GetComponent<Rigidbody2D>().gravityScale = 0;
        go.GetComponent<BoatScript>().boatType = name;
        go.GetComponent<BoatScript>().speed = speed;
        return go;
    }

    // CrazyJungle's shore: a strip of "Water" that stops the player and takes a boat, the shore on the
    // Wrasp tilemap that a boat lands at, and the door east to the open sea.
    static void Sea()
    {
        GameObject wrasp = GameObject.Find("Wrasp");
        GameObject water = Make("Water", wrasp.transform.parent, typeof(BoxCollider2D));
        water.tag = "Water";
        water.GetComponent<BoxCollider2D>().offset = new Vector2(400.25f, 385);
        water.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 10);
        wrasp.AddComponent<wraspScript>();
        BoxCollider2D shore = wrasp.AddComponent<BoxCollider2D>();
        shore.offset = new Vector2(400.25f, 385);
        shore.size = new Vector2(0.5f, 10);
        GameObject door = Door("A MarAbierto", new Vector3(411, 385, 0), new Vector2(2, 10), 7, "MarAbierto", 1, new Vector3(406, 385, 0));
        door.GetComponent<SceneTransition>().zone.GetComponent<RectTransform>().sizeDelta = new Vector2(1, 1);
        OpenSeaTransition sea = door.AddComponent<OpenSeaTransition>();
        sea.active = true;
        sea.entrance = true;
        sea.openScene = "ZonaFinal";
        sea.entranceNumber = 1;
        sea.side = OpenSeaTransition.Side.derecha;
    }

    static void BuildOpenSea()
    {
        if (seaExit == null)
        {
            seaExit = Engine.Prefab(Make("Salida", null, typeof(BoxCollider2D), typeof(SceneTransition)));
            seaExit.GetComponent<BoxCollider2D>().isTrigger = true;
            stoneWall = Engine.Prefab(Make("LimiteDePiedra", null, typeof(BoxCollider2D)));
            stoneWall.GetComponent<RectTransform>().sizeDelta = new Vector2(5, 240);
        }
        Loader();
        GameObject entrance = Make("Entrada", null, typeof(BoxCollider2D), typeof(SceneTransition));
        entrance.GetComponent<BoxCollider2D>().isTrigger = true;
        entrance.GetComponent<SceneTransition>().zone = Make("ZonaEntrada", entrance.transform);
        entrance.GetComponent<SceneTransition>().entryNumber = 1;
        OpenSeaManager manager = Make("OpenSeaManager", null, typeof(OpenSeaManager)).GetComponent<OpenSeaManager>();
        manager.entrance = entrance;
        manager.transitionPrefab = seaExit;
        manager.limiteDePiedra = stoneWall;

        GameObject shark = Make("Sharkwer", null, typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SharkwerScript));
        shark.transform.position = new Vector3(424, 603, 0);
        shark.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        SharkwerScript sharkwer = shark.GetComponent<SharkwerScript>();
        sharkwer.movementRange = 3;
        sharkwer.speed = 2;
        sharkwer.fieldOfView = 6;
        SharkShadow(shark);

        BugFixer fixer = Make("BugFixer", null, typeof(BugFixer)).GetComponent<BugFixer>();
        fixer.transform.position = new Vector3(485, 557, 0);
        fixer.range = 150;
        fixer.emergencyPointOnWater = new Vector2(485, 557);
        fixer.emergencyPointOnEarth = new Vector2(485, 557);

        // The ocean stone's islet, which its ground, rocks and stone come up on for a while after a storm.
        GameObject islet = Make("OzeanStoneContainer", null, typeof(BoxCollider2D), typeof(OceanStoneContainer));
        islet.tag = "OzeanStoneContainer";
        islet.transform.position = new Vector3(480, 600, 0);
        islet.GetComponent<BoxCollider2D>().isTrigger = true;
        islet.GetComponent<BoxCollider2D>().size = new Vector2(8, 8);
        OceanStoneContainer container = islet.GetComponent<OceanStoneContainer>();
        container.ground = Hidden(Make("Ground", islet.transform));
        container.rocks = Hidden(Make("Rocks", islet.transform));
        container.OzeanStone = Hidden(Object.Instantiate(items["Ozeanstone"].gameObject, islet.transform.position, Quaternion.identity, islet.transform));

        // A trigger that opens for the Hidrojet, before a wall that holds other boats back.
        GameObject barrier = Make("BarreraZonaFinal", null, typeof(BoxCollider2D), typeof(BarreraZonaFinal));
        barrier.transform.position = new Vector3(560, 563, 0);
        barrier.GetComponent<BoxCollider2D>().isTrigger = true;
        barrier.GetComponent<BoxCollider2D>().size = new Vector2(4, 203);
        barrier.AddComponent<BoxCollider2D>().size = new Vector2(2, 203);
        barrier.GetComponent<BarreraZonaFinal>().hidrojet = items["Hidrojet"];
    }
}
