/*
 * Tests the menu and a new game's start. Continue shows only once a save file exists in the data
 * folder. A new game holds the four starting tools in its first four slots with matching
 * quick-access icons, leaves the other slots empty and starts the storm timer. Loading CrazyJungle
 * again keeps a single GameManager and a single player.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void MenuStartsANewGameAndShowsContinueOnlyWithASave()
    {
        Play.Start();
        Assert.False(GameObject.Find("MenuButtonController").GetComponent<MenuButtonController>().Continue.activeSelf);
        Play.Type("", "down", "", "return", "");
        Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);

        // An empty file is enough to make Continue show, so the menu checks only that the file
        // exists.
        File.WriteAllText(Application.persistentDataPath + "/WarningDoNotOpenOrDelete.thorment", "");
        Engine.LoadScene("MenuScene");
        Assert.True(GameObject.Find("Continue").activeSelf);
    }

    [Fact]
    public void NewGameHoldsAndDrawsTheStartingToolsOnce()
    {
        Play.NewGame();
        string[] tools = { "hacha lv1", "Pico LV1", "Hoover LV1", "Extractor de ADN Vacio" };
        Assert.Equal(tools, GameManager.instance.itemsHeld.Take(4));
        // The tool's icon is the second Image found under each quick-access button.
        Assert.Equal(tools, GameManager.instance.QAbuttons.Take(4).Select(b => b.GetComponentsInChildren<Image>()[1].sprite.name));
        // The four slots after the tools hold empty strings.
        Assert.Equal(new[] { "", "", "", "" }, GameManager.instance.itemsHeld.Skip(4));
        Assert.True(GameManager.instance.GetComponent<Tormenta>().GetTotalTime() > 0);

        Engine.LoadScene("CrazyJungle");
        Play.Type("5");
        // Loading the scene again must not create a second GameManager or player, and the player
        // is put back at (390, 420).
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<PlayerController>());
        Assert.Equal(new Vector3(390, 420, 0), PlayerController.instance.transform.position);
    }
}
