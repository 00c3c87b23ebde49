/*
 * Plays a villager's mission from accepting it to delivering it, then checks that the radio gives
 * back a lost axe. The other four missions are set as done and the required items added so that
 * this delivery is the fifth. Shown reads a UI Text by object name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VillagerTests
{
    static string Shown(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    [Fact]
    public void AVillagersMissionIsTakenAndDeliveredTheFifthGivesThePowerstoneAndTheRadioGivesBackTheAxe()
    {
        Play.NewGame();
        Vector3 tona = GameObject.Find("Zona Aldeana Tona").transform.position;
        Play.WalkTo(tona.x, tona.y);
        Play.Type("q", "");
        Assert.Equal("Tona", Shown("NameText"));
        Assert.StartsWith("Hola, viajero.", Shown("DialogText"));
        Play.Type("q", "", "click:Aceptar", "");
        Assert.Equal("Conseguir 50 de madera y 20 piedra", Shown("MissionText"));
        Play.Type("i", "");

        // The other four missions done already; the items of this one in hand.
        DialogMan missions = GameManager.instance.GetComponent<DialogMan>();
        // Indices 1 to 4 are set while index 0 stays false.
        for (int i = 1; i < 5; i++) missions.misionescompletadas[i] = true;
        GameManager.instance.AddItem("Madera", 50);
        GameManager.instance.AddItem("Piedra", 20);
        int level = CharacterStats.instance.playerLevel;
        // The player walks away and back before talking, then delivers with Dar.
        Play.Type("d 30", "a 30", "q", "", "click:Dar", "");
        Assert.Equal("Gracias, por fin podre restaurar mi casa!", Shown("DialogText"));
        Assert.Equal("-Sin mision", ObjectsForDialogMan.instance.MissionText.text);
        // Delivery takes all 50 wood that were added.
        Assert.Equal(0, Play.Held("Madera"));
        // A Powerstone is given once this fifth mission is delivered.
        Assert.Equal(1, Play.Held("Powerstone"));
        Assert.True(CharacterStats.instance.playerLevel > level);

        // With the axe deleted, reaching the radio must restore one axe while the pick count stays
        // at 1.
        GameManager.instance.DeleteItem("hacha lv1", 1);
        Play.Type("5");
        Vector3 radio = GameObject.Find("Radio de Milo").transform.position;
        Play.WalkTo(radio.x, radio.y);
        Assert.Equal(1, Play.Held("hacha lv1"));
        Assert.Equal(1, Play.Held("Pico LV1"));
    }
}
