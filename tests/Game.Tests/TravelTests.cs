/*
 * Drives whole play sessions through the Play helper and checks travel between scenes. The first
 * test crosses from CrazyJungle to Iceland and back, and the second travels with antennas. Each
 * test begins with Play.NewGame before any input, and its assertions read the active scene, the
 * player's position and the game singletons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

public class TravelTests
{
    [Fact]
    public void TheDoorLeadsToIcelandOnceDiscoveredAndBackToTheRoomLeftThere()
    {
        Play.NewGame();
        Play.BuildRoom();
        Play.Type("m", "5");
        Play.WalkTo(390, 420);
        // The level is read before the crossing so the last assertion can show that discovering
        // Iceland raised it.
        int level = CharacterStats.instance.playerLevel;
        Play.Type("w 60", "200");
        Assert.Equal("Iceland", SceneManager.GetActiveScene().name);
        // Arrival must land within 2 units of (100, 99).
        Assert.True(Vector3.Distance(new Vector3(100, 99, 0), PlayerController.instance.transform.position) < 2);
        Assert.True(GameManager.instance.GetComponent<ScenesStatus>().escenas.Single(e => e.name == "Iceland").discovered);
        Assert.True(CharacterStats.instance.playerLevel > level);

        Play.Type("s 30", "200");
        Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);
        // The floor tile at (396, 412) is checked after the return, where the room was built at
        // the start of the test.
        Assert.True(GameObject.Find("Floor").GetComponent<Tilemap>().HasTile(new Vector3Int(396, 412, 0)));
    }

    [Fact]
    public void AnAntennaInIcelandListsTheOneLeftInCrazyJungleAndTakesThePlayerThere()
    {
        Play.NewGame();
        GameManager.instance.AddItem("Antena", 3);
        // Of the three antennas added, this sequence leaves one held, after one is used in
        // CrazyJungle and one in Iceland.
        Play.Type("alpha5", "", "d 3", "q", "5", "w 60", "200", "d 3", "q", "5");
        Assert.Equal(1, Play.Held("Antena"));
        Play.Type("d 12", "e", "5", "click:Antena_0_[CrazyJungle]", "200");
        Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);
        // The player must land within 0.1 of (392.4, 420), a tighter bound than the door arrival
        // in the first test.
        Assert.True(Vector3.Distance(new Vector3(392.4f, 420, 0), PlayerController.instance.transform.position) < 0.1f);
        // The count is still 1 after the trip, so travelling uses up no antenna.
        Assert.Equal(1, Play.Held("Antena"));
    }
}
