// The tutorial, the first scene loaded: a row of zones from west to east along a walled corridor (y 95
// to 105, as wide as the water), each opened by taking three tiles out of the wall before it. Trees to
// cut, rocks to mine, a Looper_1 to Hoover, the water to cross by boat, a plot to build on before a 15 s
// storm, and a Hest to tame; past x 341 the menu. tutorialScript sends a player who has completed it
// straight on to the menu.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildTutorial()
    {
        // The water between x 250 and 255 is the Wrasp tilemap's, as in the other areas.
        Area(10, new Vector3(204, 100, 0), new BoundsInt(251, 95, 0, 4, 11, 1));
        Transform grid = GameObject.Find("Grid").transform;

        // The walls between the zones, in the order the tutorial opens them.
        Tilemap walls = Make("Paredes", grid, typeof(Tilemap), typeof(TilemapCollider2D)).GetComponent<Tilemap>();
        Tile wall = ScriptableObject.CreateInstance<Tile>();
        wall.name = "Pared";
        var removable = new List<Vector3Int>();
        // Each wall spans the corridor; its three tiles at y 99 to 101 are the ones taken away.
        foreach (int x in new[] { 220, 236, 246, 292, 338 })
            for (int y = 95; y <= 105; y++)
            {
                walls.SetTile(new Vector3Int(x, y, 0), wall);
                if (y >= 99 && y <= 101) removable.Add(new Vector3Int(x, y, 0));
            }
        // The corridor's sides, north and south, which are never taken away.
        for (int x = 199; x <= 345; x++)
        {
            walls.SetTile(new Vector3Int(x, 94, 0), wall);
            walls.SetTile(new Vector3Int(x, 106, 0), wall);
        }

        // Zone 1, trees to cut; zone 2, rocks to mine.
        GameObject talables = Make("Talables", null);
        Gatherable("Arbol 1", new Vector3(210, 102, 0), "Hacha", false, "Madera").transform.SetParent(talables.transform);
        Gatherable("Arbol 2", new Vector3(214, 99, 0), "Hacha", false, "Madera").transform.SetParent(talables.transform);
        GameObject picables = Make("Picables", null);
        Gatherable("Roca 1", new Vector3(226, 101, 0), "Pico", true, "Piedra").transform.SetParent(picables.transform);
        Gatherable("Roca 2", new Vector3(230, 99, 0), "Pico", true, "Piedra").transform.SetParent(picables.transform);

        // Zone 3, the looper to Hoover.
        GameObject looper = Object.Instantiate(looper1Prefab, new Vector3(242, 100, 0), Quaternion.identity);

        // Zone 4: wood for the boat at the end of the shore, the water that stops the player and
        // takes a boat, and the far shore, on the Wrasp tilemap, where the boat lands.
        for (int i = 0; i < 5; i++) Object.Instantiate(items["Madera"].gameObject, new Vector3(248, 98 + i, 0), Quaternion.identity);
        GameObject wrasp = GameObject.Find("Wrasp");
        GameObject water = Make("Water", grid, typeof(BoxCollider2D));
        water.tag = "Water";
        water.GetComponent<BoxCollider2D>().offset = new Vector2(250.25f, 100);
        water.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 40);
        wrasp.AddComponent<wraspScript>();
        foreach (float x in new[] { 250.25f, 255.25f })
        {
            BoxCollider2D shore = wrasp.AddComponent<BoxCollider2D>();
            shore.offset = new Vector2(x, 100);
            shore.size = new Vector2(0.5f, 40);
        }

        // Zone 5, the 6 by 6 plot to build on; zone 6, the Hest.
        BuildingPlot(GameObject.Find("Exterior").GetComponent<Tilemap>(), 270, 97, 6, 6);
        TutorialHest(new Vector3(312, 100, 0));

        // The dialog panel at the bottom of the screen, which the tutorial raises and lowers.
        GameObject panel = Hidden(Make("PanelTutorial", null, typeof(Canvas), typeof(Animator)));
        GameObject frame = Make("PanelImagen", panel.transform, typeof(Image));
        TutorialDialogController dialog = Make("TutorialDialogController", null, typeof(TutorialDialogController)).GetComponent<TutorialDialogController>();
        dialog.panelCanvas = panel.GetComponent<Canvas>();
        dialog.panelImage = frame.GetComponent<Image>();
        dialog.panelText = Label("TutorialText", frame.transform);

        tutorialScript tutorial = Make("Tutorial", null, typeof(tutorialScript)).GetComponent<tutorialScript>();
        tutorial.talables = talables;
        tutorial.picables = picables;
        tutorial.removableWalls = removable;
        tutorial.wallsTilemap = walls;
        tutorial.looper1 = looper.GetComponent<Looper_1>();
    }

    // The tutorial's Hest: a wild horse that wanders, gives "ADN Hest" to the extractor and is tamed
    // with one "Enlace Neuronal Hest".
    static GameObject TutorialHest(Vector3 at)
    {
        return Object.Instantiate(hestPrefab, at, Quaternion.identity);
    }
}
