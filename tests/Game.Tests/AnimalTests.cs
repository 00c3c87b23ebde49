using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AnimalTests
{
    static Vector3 Player() { return PlayerController.instance.transform.position; }
    static float Distance(Component a) { return Vector2.Distance(a.transform.position, Player()); }
    internal static void Select(string item) { Play.Type("alpha" + (GameManager.instance.itemsHeld.IndexOf(item) + 1), ""); }

    // Walks up beside the animal, from the east, and waits there until it rests; then E.
    internal static void EBeside(GenericAnimalScript animal)
    {
        for (int i = 0; i < 40 && !(animal.animator.GetBool("wait") && Distance(animal) < 3); i++)
        {
            if (Distance(animal) >= 2.5f) Play.WalkTo(animal.transform.position.x + 2, animal.transform.position.y);
            else Play.Type("10");
        }
        Play.Type("e", "");
    }

    [Fact]
    public void TheExtractorsDnaMakesTheLinkThatTamesTheHestWhichFollowsIsRiddenAndIsRememberedTamed()
    {
        Play.NewGame();
        Play.Type("w 60", "200", "s 30", "200");                  // Iceland and back: CrazyJungle has its animals on record
        HeastScript hest = Object.FindObjectsOfType<HeastScript>().Single();
        Assert.False(hest.tamed);

        Select("Extractor de ADN Vacio");
        for (int i = 0; i < 10 && Play.Held("ADN Hest") == 0; i++) EBeside(hest);
        Assert.Equal(1, Play.Held("ADN Hest"));
        Assert.Equal(0, Play.Held("Extractor de ADN Vacio"));
        Play.Type("i", "click:TabCrafteo", "click:Enlace", "5", "click:CraftEnlaceNeuronalHest", "5", "i", "");
        Select("Enlace Neuronal Hest");
        for (int i = 0; i < 10 && !hest.tamed; i++) EBeside(hest);
        Assert.True(hest.tamed);
        Assert.Equal(0, Play.Held("Enlace Neuronal Hest"));

        Vector3 from = hest.transform.position;
        Play.Type((from.y > 395 ? "s" : "w") + " 120", "90");      // 20 units away: it comes to within 10
        Assert.True(Vector3.Distance(from, hest.transform.position) > 5);
        Assert.True(Distance(hest) <= 10.5f);

        Play.WalkTo(hest.transform.position.x + 2, hest.transform.position.y);
        for (int i = 0; i < 3 && !hest.mount; i++) Play.Type("e", "");
        Assert.True(hest.mount);
        from = hest.transform.position;
        Play.Type("d 30");                                        // ridden at one and a half times the player's speed
        Assert.InRange(hest.transform.position.x - from.x, 6f, 8f);
        Assert.Equal(hest.transform.position, Player());
        Play.Type("e", "", "d 30");
        Assert.False(hest.mount);
        Assert.Equal(Actions.PlayerAction.caminar, PlayerController.instance.action);
        Assert.True(Player().x > hest.transform.position.x + 4);

        Play.WalkTo(Player().x, 420);
        Play.WalkTo(390, 420);
        Play.Type("w 60", "200", "s 30", "200");
        Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);
        hest = Object.FindObjectsOfType<HeastScript>().Single();
        Assert.True(hest.tamed);
        Assert.Contains(hest, Animals.instance.animals);
    }

    [Fact]
    public void TheDobertoadFollowsIntoTheMineFindsItsOreAndComesBackAlone()
    {
        Play.NewGame();
        DobertoadScript toad = Object.FindObjectsOfType<DobertoadScript>().Single();
        GameManager.instance.AddItem("Enlace Neuronal Dobertoad", 1);
        Play.Type("5");
        Select("Enlace Neuronal Dobertoad");
        for (int i = 0; i < 10 && !toad.tamed; i++) EBeside(toad);
        Assert.True(toad.tamed);

        Play.WalkTo(380, 420);
        Play.WalkTo(390, 412);
        Play.Type("s 20", "200");
        Assert.Equal("CrazyJungle_Mina", SceneManager.GetActiveScene().name);
        toad = Object.FindObjectsOfType<DobertoadScript>().Single();
        Assert.True(toad.targetPlayer);
        Assert.True(Distance(toad) < 3);
        GameManager.instance.AddItem("Hierrium", 1);
        Play.Type("5");
        Select("Hierrium");
        Play.Type("e", "", "5");
        Assert.True(toad.dobertoadtarget);
        Assert.Equal("Hierrium", toad.targetOre.name);
        Assert.NotEqual(toad.color[4], toad.light.color);           // no longer the idle colour
        Assert.Equal(0, Play.Held("Hierrium"));

        Play.Type("s 20", "200");
        Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);
        Assert.True(Object.FindObjectsOfType<DobertoadScript>().Single().targetPlayer);
    }
}
