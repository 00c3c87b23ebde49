// The animals: their DNA, neural links and upgrades in the catalogue, the links' recipes, the nine
// tameable animals' prefabs in the slot order that AnimalsInScene spawns them by (Animals.animalsprefab),
// the herd south-west of CrazyJungle's start with the parrot, the woolly lion in Iceland, and the
// spawner of the mine, where a following pet comes along.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;

public static partial class Scenes
{
    // Slot i of Animals.animalsprefab is what AnimalsInScene's i-th count spawns; each prefab is named as
    // its script's name, which a returning area matches to respawn it. The links that tame each one.
    static readonly (string name, int links)[] animalKinds =
    {
        ("Ghurthelier", 2), ("Cocodrilo", 2), ("Conejo Volcanico", 1), ("Dobertoad", 1), ("Gusano Herviboro", 1),
        ("Hest", 1), ("Leon Lanudo", 2), ("Rhinoelefante", 2), ("Tortulon", 1),
    };
    public static GameObject hestPrefab;
    const int AnimalLayer = 10;

    // The empty extractor that a DNA sample uses up, each animal's DNA, the neural link made from it and
    // the upgrade it takes once tamed; the seeds that the parrot and the tortoise eat.
    static void AnimalItems()
    {
        foreach (var (name, _) in animalKinds)
        {
            MakeItem("ADN " + name);
            MakeItem("Enlace Neuronal " + name);
            MakeItem("Mejora " + name);
        }
        MakeItem("Semillas");
    }

    static IEnumerable<CraftingRecipes> AnimalRecipes()
    {
        yield return Recipe("Extractor de ADN Vacio", 1, ("Madera", 2), ("Piedra", 2));
        foreach (var (name, _) in animalKinds) yield return Recipe("Enlace Neuronal " + name, 1, ("ADN " + name, 1));
    }

    // A wild animal: a solid body that walks by its script and rests on what it touches.
    static T AnimalPrefab<T>(string name, float speed, int links) where T : GenericAnimalScript
    {
        GameObject go = Asset(name, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(T));
        go.GetComponent<SpriteRenderer>().sprite = Art(name);
        go.GetComponent<Rigidbody2D>().gravityScale = 0;
        T animal = go.GetComponent<T>();
        animal.animator = go.GetComponent<Animator>();
        animal.speed = speed;
        animal.name = name;
        animal.estractor = items["Extractor de ADN Vacio"];
        animal.adn = items["ADN " + name];
        animal.enlace = items["Enlace Neuronal " + name];
        animal.upgrade = items["Mejora " + name];
        animal.numeroEnlaces = links;
        animal.targetPlayer = false;
        return animal;
    }

    static Item[] Minerals() { return new[] { "Piedra", "Hierrium", "Tlaloctita", "Piedra", "Hierrium", "Tlaloctita" }.Select(n => items[n]).ToArray(); }

    static void MakeAnimals()
    {
        var prefabs = new List<GameObject>();
        int Links(string name) => animalKinds.First(k => k.name == name).links;

        prefabs.Add(AnimalPrefab<Ghurthelier>("Ghurthelier", 1, Links("Ghurthelier")).gameObject);

        // The crocodile's detector tells it when it is in the water, where it cannot be left.
        CocodriloScript croc = AnimalPrefab<CocodriloScript>("Cocodrilo", 1, Links("Cocodrilo"));
        GameObject water = Make("Detector", croc.transform, typeof(BoxCollider2D), typeof(CocodriloDetector));
        water.GetComponent<BoxCollider2D>().isTrigger = true;
        water.GetComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
        water.GetComponent<CocodriloDetector>().cocodrilo = croc;
        prefabs.Add(croc.gameObject);

        // The rabbit's detector shares its body and tells it when it touches lava.
        ConejoScritp rabbit = AnimalPrefab<ConejoScritp>("Conejo Volcanico", 1, Links("Conejo Volcanico"));
        GameObject lava = Make("Detector", rabbit.transform, typeof(BoxCollider2D), typeof(ConejoDetector));
        lava.GetComponent<ConejoDetector>().conejo = rabbit;
        prefabs.Add(rabbit.gameObject);

        // The Dobertoad: an ore item given to it starts a search of the mine's ore tilemap; its light,
        // in front of it, turns from white to green, yellow, orange and red as the ore is nearer.
        DobertoadScript toad = AnimalPrefab<DobertoadScript>("Dobertoad", 1, Links("Dobertoad"));
        toad.tag = "animal";
        toad.luz = Make("Luz", toad.transform, typeof(Light2D));
        toad.light = toad.luz.GetComponent<Light2D>();
        toad.color = new[] { Color.red, new Color(1f, 0.5f, 0f), Color.yellow, Color.green, Color.white };
        toad.distance = new[] { 3, 6, 9 };
        toad.items = new[] { items["Hierrium"], items["Tlaloctita"] };
        toad.ores = new[] { items["Hierrium"].gameObject, items["Tlaloctita"].gameObject };
        toad.ore = new[] { OreTile("Hierrium"), OreTile("Tlaloctita") };
        toad.right = new Vector3(0.6f, 0, 0); toad.left = new Vector3(-0.6f, 0, 0);
        toad.up = new Vector3(0, 0.6f, 0); toad.down = new Vector3(0, -0.6f, 0);
        // No DobertoadDetector: it tints the light by an ore GameObject (ores), which a tilemap mine has none
        // of, and it logs the tag of whatever its trigger touches at every step, the camera's view always.
        prefabs.Add(toad.gameObject);

        // The worm smells trap plants within 4 units of it.
        GusanoScript worm = AnimalPrefab<GusanoScript>("Gusano Herviboro", 1, Links("Gusano Herviboro"));
        worm.tag = "Gusano";
        CircleCollider2D smell = worm.gameObject.AddComponent<CircleCollider2D>();
        smell.isTrigger = true;
        smell.radius = 4;
        prefabs.Add(worm.gameObject);

        hestPrefab = AnimalPrefab<HeastScript>("Hest", 1, Links("Hest")).gameObject;
        prefabs.Add(hestPrefab);
        prefabs.Add(AnimalPrefab<LeonScript>("Leon Lanudo", 1, Links("Leon Lanudo")).gameObject);
        RhinoelefanteScript rhino = AnimalPrefab<RhinoelefanteScript>("Rhinoelefante", 1, Links("Rhinoelefante"));
        rhino.tag = "animal";
        prefabs.Add(rhino.gameObject);

        // The tortoise trades seeds for stone or ore.
        TortulonScript tortoise = AnimalPrefab<TortulonScript>("Tortulon", 1, Links("Tortulon"));
        tortoise.tag = "animal";
        tortoise.item = items["Semillas"];
        tortoise.minerales = Minerals();
        tortoise.probabilidades = new[] { 30, 40, 30, 0, 0, 0 };
        prefabs.Add(tortoise.gameObject);

        foreach (GameObject prefab in prefabs)
            foreach (Transform part in prefab.GetComponentsInChildren<Transform>(true)) part.gameObject.layer = AnimalLayer;
        gameManager.GetComponent<Animals>().animalsprefab = prefabs;
        // The project's layer collision matrix: animals pass through one another and the player. (Where
        // Unity would push one dynamic body out of another, the stand-in only stops a body that moves by
        // its velocity; animals walk by their transforms and would stay stuck together.)
        Physics2D.IgnoreLayerCollision(AnimalLayer, AnimalLayer);
        Physics2D.IgnoreLayerCollision(AnimalLayer, 8);
        ClickBarOn(playerUI);
    }

    // An area's spawner: how many of each kind, in slot order, and where each one stands.
    static AnimalsInScene Herd(params (int slot, Vector3 at)[] animals)
    {
        AnimalsInScene herd = Make("AnimalsInScene", null, typeof(AnimalsInScene)).GetComponent<AnimalsInScene>();
        int[] counts = new int[9];
        foreach (var a in animals.OrderBy(a => a.slot)) { counts[a.slot]++; herd.animalPosition.Add(a.at); }
        herd.numberOfGuteltiers = counts[0]; herd.numberOfCocodrilos = counts[1]; herd.numberOfConejosVolcanicos = counts[2];
        herd.numberOfDobertoads = counts[3]; herd.numberOfGusanosHerviboros = counts[4]; herd.numberOfHests = counts[5];
        herd.numberOfLeonesLanudos = counts[6]; herd.numberOfRhinoelefantes = counts[7]; herd.numberOfTortulones = counts[8];
        return herd;
    }

    // South-west of the start, away from the villagers and the loopers: eight wild animals, the parrot,
    // and two trap plants farther west.
    static void JungleAnimals()
    {
        Herd((0, new Vector3(344, 404, 0)), (1, new Vector3(356, 388, 0)), (2, new Vector3(350, 396, 0)), (3, new Vector3(350, 404, 0)),
             (4, new Vector3(344, 388, 0)), (5, new Vector3(356, 404, 0)), (7, new Vector3(356, 396, 0)), (8, new Vector3(344, 396, 0)));

        GameObject parrot = Make("Cotorro", null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(CotorroScript));
        parrot.transform.position = new Vector3(350, 388, 0);
        parrot.tag = "animal";
        parrot.layer = AnimalLayer;
        parrot.GetComponent<SpriteRenderer>().sprite = Art("Cotorro");
        parrot.GetComponent<Rigidbody2D>().gravityScale = 0;
        CotorroScript cotorro = parrot.GetComponent<CotorroScript>();
        cotorro.animator = parrot.GetComponent<Animator>();
        cotorro.speed = 1;
        cotorro.Semillas = cotorro.item = items["Semillas"];
        cotorro.minerales = Minerals();
        cotorro.probabilidades = new[] { 50, 30, 20, 0, 0, 0 };

        TrapPlant(new Vector3(322, 412, 0));
        TrapPlant(new Vector3(320, 396, 0));
    }

    // North-west of Iceland's start: the woolly lion, whose rider the penguin runs from.
    static void IcelandAnimals()
    {
        Herd((6, new Vector3(80, 120, 0)));
        Penguin(new Vector3(125, 125, 0));
    }

    // The mine's spawner, for the pet that comes in with the player, and the spot where it arrives.
    static void MineAnimals(Vector3 landing)
    {
        Make("Initial Player Zone", null).transform.position = landing;
        Herd();
    }
}
