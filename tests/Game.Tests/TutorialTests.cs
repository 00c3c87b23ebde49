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

    // Cuts (or mines) every child of a group, walking up to each from the west.
    static void Clear(string group)
    {
        for (int n = 0; n < 10 && GameObject.Find(group).transform.childCount > 0; n++)
        {
            Vector3 t = GameObject.Find(group).transform.GetChild(0).position;
            Play.WalkTo(t.x - 2.5f, t.y);
            Play.Type("d 8", "5", "click 60", "30", "d 10", "10");
        }
    }

    [Fact]
    public void AFreshStartOpensTheTutorialWhoseStepsWaitOnTheirTasksAndACompletedOneGoesToTheMenu()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Program.Start();
        Play.Type("", "5");
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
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
        Assert.NotEqual("completado", PlayerPrefs.GetString("tutorial"));

        PlayerPrefs.SetString("tutorial", "completado");
        Program.Start();
        Play.Type("");
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
    }
}
