/*
 * Plays the tutorial from an empty save through to the menu, checking that steps wait on their
 * tasks, walls open as zones finish and a completed tutorial makes the next start go to MenuScene.
 * Panel reads the tutorial text and Clicks advances steps. Clear removes a group's children one by
 * one with the selected tool.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    static string Panel() { return GameObject.Find("TutorialText").GetComponent<Text>().text; }
    static void Clicks(int n) { for (int i = 0; i < n; i++) Play.Type("click", ""); }

    // Cuts (or mines) every child of a group, walking up to each from the west, by the middle of the corridor.
    static void Clear(string group)
    {
        // The group is looked up again on each pass because children are removed, and 10 passes
        // cap the loop if one never goes away.
        for (int n = 0; n < 10 && GameObject.Find(group).transform.childCount > 0; n++)
        {
            Vector3 t = GameObject.Find(group).transform.GetChild(0).position;
            // Going back to y = 100 first keeps the walk in the corridor before heading for the
            // target.
            Play.WalkTo(PlayerController.instance.transform.position.x, 100);
            Play.WalkTo(t.x - 2.5f, t.y);
            Play.Type("d 8", "5", "click 60", "30", "d 10", "10");
        }
    }

    [Fact]
    public void AFreshStartOpensTheTutorialWhoseStepsWaitOnTheirTasksAndACompletedOneGoesToTheMenu()
    {
        // A new random persistent data path gives Program.Start no earlier save files, so it opens
        // the tutorial.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Program.Start();
        Play.Type("", "5");
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        // QuickAccess is absent at first and only appears after three clicks.
        Assert.False(GameObject.Find("QuickAccess"));
        Clicks(3);
        Assert.True(GameObject.Find("QuickAccess"));
        Clicks(4);
        Assert.StartsWith("Selecciona el hacha", Panel());
        Clicks(2);
        Assert.StartsWith("Selecciona el hacha", Panel());        // waits for the trees

        Play.Type("alpha1", "");
        Clear("Talables");
        Assert.StartsWith("Enhorabuena! Has aprendido a talar", Panel());
        Tilemap walls = GameObject.Find("Paredes").GetComponent<Tilemap>();
        // The wall cell (220, 100) stays closed until the step after the felling message.
        Assert.True(walls.HasTile(new Vector3Int(220, 100, 0)));
        Clicks(1);
        Play.Type("5");
        Assert.False(walls.HasTile(new Vector3Int(220, 100, 0)));   // the next zone opens
        Play.Type("alpha2", "");
        Clear("Picables");
        Assert.StartsWith("Enhorabuena! Has picado", Panel());

        Clicks(5);
        Play.Type("i", "", "click:TabInventario", "");
        Assert.StartsWith("Aqui puedes ver todos los items", Panel());
        Clicks(1);
        Play.Type("click:TabHabilidades", "");
        Clicks(1);
        Play.Type("click:TabMisiones", "");
        Clicks(1);
        Play.Type("click:TabCrafteo", "");
        Clicks(1);
        Assert.StartsWith("Vamos a fabricar un consumible", Panel());
        Play.Type("click:Consumibles", "", "click:CraftCompuestoElectroOrganico", "");
        Assert.Equal("Enhorabuena! Acabas de fabricar un Compuesto Electro Organico!", Panel());
        // Crafting the compound alone leaves the tutorial not yet marked completed.
        Assert.NotEqual("completado", PlayerPrefs.GetString("tutorial"));

        // From the last zone's step, the player past the water and the zones before opened: the Hest stays in
        // its zone, gives its DNA to the extractor, and the link tames it; that completes the tutorial, and east is the menu.
        Play.Type("i", "");
        tutorialScript tutorial = Object.FindObjectOfType<tutorialScript>();
        // The first six removable walls are cleared from the tilemap and then dropped from the
        // list, so the tutorial treats those zones as open.
        foreach (Vector3Int cell in tutorial.removableWalls.GetRange(0, 6)) walls.SetTile(cell, null);
        tutorial.removableWalls.RemoveRange(0, 6);
        // The private step index is set directly, skipping the steps in between.
        Scenes.SetPrivate(tutorial, "index", 61);
        PlayerController.instance.transform.position = new Vector3(280, 100, 0);
        Play.WalkTo(301, 100);
        HeastScript hest = Object.FindObjectOfType<HeastScript>();
        // The Hest must stay inside x 292 to 338 and y 95 to 106.
        Assert.InRange(hest.transform.position.x, 292, 338);
        Assert.InRange(hest.transform.position.y, 95, 106);
        Clicks(4);
        Assert.StartsWith("Selecciona el Extractor de ADN", Panel());
        AnimalTests.Select("Extractor de ADN Vacio");
        // At most ten tries, stopping as soon as an ADN Hest is held.
        for (int i = 0; i < 10 && Play.Held("ADN Hest") == 0; i++) AnimalTests.EBeside(hest);
        Play.Type("i", "click:TabCrafteo", "click:Enlace", "5", "click:CraftEnlaceNeuronalHest", "5", "i", "");
        AnimalTests.Select("Enlace Neuronal Hest");
        // Same bounded retry, stopping once the Hest is tamed.
        for (int i = 0; i < 10 && !hest.tamed; i++) AnimalTests.EBeside(hest);
        Assert.Equal("completado", PlayerPrefs.GetString("tutorial"));
        Play.WalkTo(PlayerController.instance.transform.position.x, 100);
        // Walking east to x 345 along the corridor leaves for the menu.
        Play.WalkTo(345, 100);
        Play.Type("5");
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);

        // A second start on the same data path goes straight to MenuScene because the tutorial is
        // stored as completado.
        Program.Start();
        Play.Type("");
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
    }
}
