using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FinalBattleTests
{
    static string Scene() { return SceneManager.GetActiveScene().name; }
    static GameObject Boat() { return GameObject.FindGameObjectWithTag("Boat"); }
    // Y is read in FixedUpdate, which a 60 fps frame skips one time in six: press until it takes.
    static void PressY(System.Func<bool> done) { for (int i = 0; i < 4 && !done(); i++) Play.Type("q", ""); }

    [Fact]
    public void TheStonesOpenTheFinalDoorTheStormFallsToTheHooverAndThePlatformStageEndsInTheCinematicThatReturns()
    {
        Play.NewGame();
        GameManager.instance.GetComponent<Tormenta>().totalTime = 100000;
        // The Hidrojet is crafted under Herramientas from wood and the mine's minerals, and only with all of them.
        GameManager.instance.AddItem("Madera", 5);
        GameManager.instance.AddItem("Hierrium", 5);
        GameManager.instance.AddItem("Tlaloctita", 1);
        string[] craft = { "5", "i", "click:TabCrafteo", "click:Herramientas", "click:CraftHidrojet", "5", "i", "5" };
        Play.Type(craft);
        Assert.Equal(0, Play.Held("Hidrojet"));
        GameManager.instance.AddItem("Tlaloctita", 1);
        Play.Type(craft);
        Assert.Equal(1, Play.Held("Hidrojet"));
        Assert.Equal(0, Play.Held("Hierrium"));
        // The Hidrojet on the water, east through the open sea and its barrier, to ZonaFinal's shore.
        Play.Type("5", "alpha" + (GameManager.instance.itemsHeld.IndexOf("Hidrojet") + 1), "3");
        Play.WalkTo(397, 385);
        Play.Type("d 30", "click", "3");
        PressY(() => Boat().GetComponent<BoatScript>().isPlayerOn);
        Play.Type("d 150", "10");
        for (int i = 0; i < 30 && Scene() != "ZonaFinal"; i++) Play.Type("d 60");
        Assert.Equal("ZonaFinal", Scene());
        Play.Type("10", "d 150", "10");
        PressY(() => Boat() == null);

        // Q at a spot without the stones says so; with all five it places them on every spot and opens the door;
        // Q at the door starts the battle.
        Play.WalkTo(20, 16);
        Play.Type("q", "5");
        Assert.Equal("Consigue todas las Tech Stones", GameObject.Find("Text(Clone)")?.GetComponent<Text>().text);
        string[] stones = { "Quantumstone", "Elderstone", "Ozeanstone", "Powerstone", "Hiverstone" };
        foreach (string stone in stones) GameManager.instance.AddItem(stone, 1);
        Play.Type("q", "5");
        Assert.True(GameManager.instance.GetComponent<BattleStatus>().FinalBattleAble);
        Assert.All(stones, stone => Assert.Equal(0, Play.Held(stone)));
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Spot").Length);
        Assert.True(GameObject.Find("FinalDoor").GetComponent<Animator>().GetBool("Open"));
        Play.WalkTo(20, 19.5f);
        Play.Type("q", "200");
        Assert.Equal("BatallaFinal", Scene());
        // The rocks fly round the eye at their radius.
        foreach (PiedraVoladora rock in Object.FindObjectsOfType<PiedraVoladora>())
            Assert.InRange(Vector2.Distance(rock.transform.position, new Vector2(0, 10)), 13.5f, 14.5f);

        // Walking off the mountain is a fall: back at the start, 30 of the life gone.
        Text life = GameObject.Find("VidaText").GetComponent<Text>();
        Play.Type("s 60", "120");
        Assert.Equal("70%", life.text);
        Assert.True(PlayerController.instance.transform.position.magnitude < 0.5f);

        // The weak point opens at the eye (0, 10); the storm near its end, the Hoover brings it to phase 2 and low life.
        Play.WalkTo(0, 1);
        StormIA storm = GameObject.FindWithTag("BattleManager").GetComponent<StormIA>();
        for (int i = 0; i < 200 && GameObject.FindWithTag("StormWeakPoint") == null; i++) Play.Type("10");
        storm.currentLife = 40;
        Play.Type("at:0:10 click 60");
        Assert.True(storm.currentLife < 40);
        Assert.True(GameObject.Find("Montana").GetComponent<Animator>().GetBool("Transition"));
        for (int i = 0; i < 60 && Scene() == "BatallaFinal"; i++) Play.Type("at:0:10 click 10");
        Play.Type("200");
        Assert.Equal("PlataformFinalBattle", Scene());
        Assert.Equal(3, GameManager.instance.GetComponent<PlataformLifes>().plataformLives);

        // A fall out of view costs a life and starts the stage again; the climb reaches the last weak point.
        Play.Type("a 50", "90");
        Assert.Equal(2, GameManager.instance.GetComponent<PlataformLifes>().plataformLives);
        Play.Type("d 30", "d space 55", "d", "d space 50", "a 5", "a space 30", "a 30");
        for (int i = 0; i < 30 && Scene() == "PlataformFinalBattle"; i++) Play.Type("30");
        Assert.Equal("Cinematica", Scene());

        // The cinematic ends the battle won: back at the door, the game paused.
        for (int i = 0; i < 160 && Scene() == "Cinematica"; i++) Play.Type("60");
        Play.Type("");
        Assert.Equal("ZonaFinal", Scene());
        Assert.True(GameManager.instance.GetComponent<BattleStatus>().FinalBattleCompleted);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Vector3.Distance(new Vector3(20, 19.5f, 0), PlayerController.instance.transform.position) < 0.5f);
        Assert.All(GameObject.FindGameObjectsWithTag("Spot"), spot => Assert.Equal(1, spot.transform.childCount));
    }
}
