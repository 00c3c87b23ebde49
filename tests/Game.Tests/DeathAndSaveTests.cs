/*
 * These tests cover death, the game over exit, saving and loading. Death puts the held items in a
 * chest, and the chest gives them back after Play Again. Exit from the game over panel stops the
 * death music and returns to the menu. A save made in one run is restored by Continue in a fresh
 * Play.Start on the same directory. A binary file of another type under the save name is not
 * deserialized, and a save replaces it.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

public class DeathAndSaveTests
{
    [Fact]
    public void DeathLeavesTheItemsInAChestThatGivesThemBackAfterPlayAgain()
    {
        Play.NewGame();
        GameManager.instance.AddItem("Madera", 3);
        Play.Type("d 30");
        // 1000 damage kills the player; after a "30" step the game over panel is up with time
        // scale 0. Madera is gone, and the one axe is still held.
        HealthBarController.instance.TakeDamage(1000);
        Play.Type("30");
        Assert.True(GameObject.Find("GameOverPanel") != null);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0, Play.Held("Madera"));
        Assert.Equal(1, Play.Held("hacha lv1"));

        Play.Type("click:PlayAgain", "5");
        // Play Again respawns at 390, 420. The walk back east and down to the death spot, then Q,
        // opens the chest.
        Assert.Equal(new Vector3(390, 420, 0), PlayerController.instance.transform.position);
        Play.Type("d 30", "s 12", "q", "5");
        Assert.Equal(3, Play.Held("Madera"));
        Assert.Empty(ChestsStatus.instance.chests);
    }

    [Fact]
    public void ExitFromTheGameOverPanelGoesToTheMenuWithoutDyingAgain()
    {
        Play.NewGame();
        AudioSource music = GameOverSelectionScript.instance.deathMusic;
        music.clip = new AudioClip { length = 60 };     // the host's death music has no clip, so none would be heard
        HealthBarController.instance.TakeDamage(1000);
        Play.Type("30");
        Assert.True(music.isPlaying);
        Play.Type("click:Exit", "");
        Assert.False(music.isPlaying);
        Play.Type("10");
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ASavedGameComesBackOnContinueInANewRun()
    {
        Play.NewGame();
        Play.Type("alpha1", "5", "d 15", "5", "click 60", "30", "d 10", "10");
        Play.Type("i", "click:TabCrafteo", "click:Construccion", "click:CraftPisodeMadera", "5", "i", "5");
        Play.Type("m", "5", "alpha1", "", "at:396.5:412.5 click", "", "m", "5", "s 20", "10");
        Vector3 position = PlayerController.instance.transform.position;
        // After saving, the player walks on, so the later position check tells the saved position
        // apart from the current one.
        Play.Type("esc", "click:Guardar", "esc", "d 30");

        // A new run on the same data path: "return" on the menu continues the save, and the "120"
        // step lets the scene load.
        Play.Start(Application.persistentDataPath);
        Play.Type("", "return", "120");
        Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);
        Assert.Equal(position, PlayerController.instance.transform.position);
        Assert.Equal(3, Play.Held("Piso de Madera"));
        // The single floor tile placed before saving comes back both as the room's only atom and
        // as a tile on the Floor tilemap.
        Assert.Equal(new Vector3Int(396, 412, 0), BuildingsStatus.instance.estructuras.Single().atoms.Single().GetLocation());
        Assert.True(GameObject.Find("Floor").GetComponent<Tilemap>().HasTile(new Vector3Int(396, 412, 0)));
    }

    [System.Serializable]
    class NotASave { public static bool read; [OnDeserialized] void Read(StreamingContext c) { read = true; } }

    [Fact]
    public void ASaveFileOfAnotherTypeIsNotReadAndASaveReplacesIt()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        using (FileStream file = File.Create(dir + "/WarningDoNotOpenOrDelete.thorment"))
            new BinaryFormatter().Serialize(file, new NotASave());
        NotASave.read = false;
        Play.Start(dir);
        Play.Type("", "return", "120");
        // The foreign file was never deserialized, and the game stays on the menu.
        Assert.False(NotASave.read);
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);

        // Starts a new game from the menu, moves, and saves, which writes over the foreign file.
        // The next run then restores this position.
        Play.Type("down", "", "return", "10", "d 30", "10", "esc", "click:Guardar", "esc");
        Vector3 position = PlayerController.instance.transform.position;
        Play.Start(dir);
        Play.Type("", "return", "120");
        Assert.Equal(position, PlayerController.instance.transform.position);
    }
}
