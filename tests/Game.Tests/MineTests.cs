/*
 * Tests that the jungle mine keeps its state between visits. Walking south from (390, 412) loads
 * CrazyJungle_Mina, whose record in MinasStatus starts with 47 minerals. The first test breaks a
 * planted ore tile, sets a torch down, leaves and comes back, and the tile layout and torch list
 * must match the snapshot taken before leaving. The second test sets a torch down right after a
 * saved game is loaded, and the torch must land at the player's position.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

public class MineTests
{
    /// <summary>
    /// Builds a 60-character string for the block of cells with x from -5 to 4 and y from -1 to 4,
    /// row by row: one character per cell, either the first letter of the tile's name or '.' for an
    /// empty cell. Comparing two of these strings compares the ore layouts.
    /// </summary>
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
        // Against the Tlaloctita at (1, 0), with the ore below it still touched once it breaks.
        Play.WalkTo(0, 0.2f);
        Tilemap tiles = GameObject.Find("Minerales").GetComponent<Tilemap>();
        // Plants a known ore right of where the player stands at (0, 0.2), so the pickaxe swing
        // facing right hits it.
        tiles.SetTile(new Vector3Int(1, 0, 0), Scenes.OreTile("Tlaloctita"));
        int xp = CharacterStats.instance.currentXp;
        Play.Type("alpha2", "5", "d", "5", "click 100");
        // 100 frames of clicking are not enough to break the tile; the next 500 are.
        Assert.True(tiles.HasTile(new Vector3Int(1, 0, 0)));
        Play.Type("click 500", "30", "d 10", "a 10", "10");
        Assert.False(tiles.HasTile(new Vector3Int(1, 0, 0)));
        Assert.True(tiles.HasTile(new Vector3Int(1, -1, 0)));
        // The sum accepts one unit of either mineral from the broken tile.
        Assert.Equal(1, Play.Held("Hierrium") + Play.Held("Tlaloctita"));
        Assert.Equal(xp + 30, CharacterStats.instance.currentXp);
        GameManager.instance.AddItem("Antorcha", 2);
        // The quick-access keys count from one, so the torch's slot is its index plus one.
        Play.Type("5", "alpha" + (GameManager.instance.itemsHeld.IndexOf("Antorcha") + 1), "5", "a", "q", "5");
        // A snapshot taken after the mining and the torch, to compare with the mine as rebuilt on
        // the next visit.
        string ore = Ore();

        // Leaves by the exit south of (0, -6) and comes back in by the same jungle entrance.
        Play.WalkTo(0, -6);
        Play.Type("s 20", "200");
        Play.WalkTo(390, 412);
        Play.Type("s 20", "200");
        Assert.Equal(ore, Ore());
        Assert.Equal(1, MinasStatus.instance.minaJungle.torches.Count);
        Assert.Equal(1, Play.Held("Antorcha"));

        // A torch thrown after the saved one came back is picked up again.
        Play.Type("alpha" + (GameManager.instance.itemsHeld.IndexOf("Antorcha") + 1), "5", "w 10", "p", "5");
        // Throwing with P takes the last torch out of the inventory; walking up onto it brings it
        // back.
        Assert.Equal(0, Play.Held("Antorcha"));
        Play.Type("w 20", "10");
        Assert.Equal(1, Play.Held("Antorcha"));
    }

    [Fact]
    public void ATorchSetDownBeforeTheFirstStepLandsByThePlayer()
    {
        Play.NewGame();
        GameManager.instance.AddItem("Antorcha", 1);
        Play.WalkTo(390, 412);
        // Enters the mine and saves through the pause menu, so the save file lies in this run's
        // data folder.
        Play.Type("s 20", "200", "esc", "click:Guardar", "esc");

        // Restarts on the same folder. Return without the Down that NewGame uses loads the saved
        // game into the mine.
        Play.Start(Application.persistentDataPath);
        Play.Type("", "return", "120");
        Assert.Equal("CrazyJungle_Mina", SceneManager.GetActiveScene().name);
        Play.Type("alpha" + (GameManager.instance.itemsHeld.IndexOf("Antorcha") + 1), "5", "q", "5");
        // The list must hold exactly one torch, at exactly the player's position.
        Assert.Equal(PlayerController.instance.transform.position, MinasStatus.instance.minaJungle.torches.Single());
    }
}
