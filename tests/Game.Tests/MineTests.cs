using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

public class MineTests
{
    static string Ore()
    {
        Tilemap ore = GameObject.Find("Minerales").GetComponent<Tilemap>();
        string cells = "";
        for (int y = -1; y < 5; y++) for (int x = -5; x < 5; x++) cells += ore.HasTile(new Vector3Int(x, y, 0)) ? ore.GetTile(new Vector3Int(x, y, 0)).name[0] : '.';
        return cells;
    }

    [Fact]
    public void TheMineKeepsItsOreLessWhatThePickaxeTookAndTheTorchesSetDown()
    {
        Play.NewGame();
        Play.WalkTo(390, 412);
        Play.Type("s 20", "200");
        Assert.Equal("CrazyJungle_Mina", SceneManager.GetActiveScene().name);
        Assert.Equal(47, MinasStatus.instance.minaJungle.minerales.Count);
        Play.WalkTo(0, -0.5f);
        int xp = CharacterStats.instance.currentXp;
        Play.Type("alpha2", "5", "d", "5", "click 100");
        Assert.True(GameObject.Find("Minerales").GetComponent<Tilemap>().HasTile(new Vector3Int(1, -1, 0)));
        Play.Type("click 200", "30", "d 10", "a 10", "10");
        Assert.False(GameObject.Find("Minerales").GetComponent<Tilemap>().HasTile(new Vector3Int(1, -1, 0)));
        Assert.Equal(1, Play.Held("Hierrium") + Play.Held("Tlaloctita"));
        Assert.Equal(xp + 10, CharacterStats.instance.currentXp);
        GameManager.instance.AddItem("Antorcha", 2);
        Play.Type("5", "alpha" + (GameManager.instance.itemsHeld.IndexOf("Antorcha") + 1), "5", "a", "q", "5");
        string ore = Ore();

        Play.WalkTo(0, -6);
        Play.Type("s 20", "200");
        Play.WalkTo(390, 412);
        Play.Type("s 20", "200");
        Assert.Equal(ore, Ore());
        Assert.Equal(1, MinasStatus.instance.minaJungle.torches.Count);
        Assert.Equal(1, Play.Held("Antorcha"));
    }
}
