/*
 * These tests play whole game sessions through Play input steps and check three animals: the hest,
 * tamed by extracting its DNA and crafting a link, then following, ridden and still tamed after a
 * scene round trip; the dobertoad, following into the mine and tracking an ore; and the rhino,
 * adding points to a room it sits beside. The static helpers read the player position, measure 2D
 * distance, read a private field by reflection and press an item's hotbar key. EBeside moves the
 * player beside an animal until it rests, then presses E.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

public class AnimalTests
{
    static Vector3 Player() { return PlayerController.instance.transform.position; }
    static float Distance(Component a) { return Vector2.Distance(a.transform.position, Player()); }
    /// <summary>
    /// Reads the private instance field "position" by reflection and unboxes it. This throws if
    /// DobertoadScript has no such field or if it is not a Vector3Int.
    /// </summary>
    static Vector3Int Found(DobertoadScript toad) { return (Vector3Int)typeof(DobertoadScript).GetField("position", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(toad); }
    /// <summary>
    /// The key is "alpha" plus the item's one-based slot in itemsHeld, so an item at index 2 gives
    /// "alpha3". An item that is not held has IndexOf -1 and gives "alpha0".
    /// </summary>
    internal static void Select(string item) { Play.Type("alpha" + (GameManager.instance.itemsHeld.IndexOf(item) + 1), ""); }

    // Walks up beside the animal, from the east, and waits there until it rests; then E. Whether a prompt showed before the E.
    internal static bool EBeside(GenericAnimalScript animal)
    {
        // Runs at most 40 rounds and stops once the animator's "wait" flag is set and the player
        // is within 3 units. Beyond 2.5 units it walks to a point 2 east of the animal; nearer, it
        // only runs a "10" step.
        for (int i = 0; i < 40 && !(animal.animator.GetBool("wait") && Distance(animal) < 3); i++)
        {
            if (Distance(animal) >= 2.5f) Play.WalkTo(animal.transform.position.x + 2, animal.transform.position.y);
            else Play.Type("10");
        }
        // The instructions container is read before the E press, so the result is whether the
        // prompt was showing at the moment of the press.
        bool prompt = GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.activeSelf;
        Play.Type("e", "");
        return prompt;
    }

    [Fact]
    public void TheExtractorsDnaMakesTheLinkThatTamesTheHestWhichFollowsIsRiddenAndIsRememberedTamed()
    {
        Play.NewGame();
        Play.Type("w 60", "200", "s 30", "200");                  // Iceland and back: CrazyJungle has its animals on record
        HeastScript hest = Object.FindObjectsOfType<HeastScript>().Single();
        Assert.False(hest.tamed);

        Select("Extractor de ADN Vacio");
        bool prompted = false;                                    // "Presiona E para recoger adn al animal"
        // Retries up to 10 approaches until the DNA is held. The OR keeps prompted true if any
        // pass saw the prompt.
        for (int i = 0; i < 10 && Play.Held("ADN Hest") == 0; i++) prompted |= EBeside(hest);
        Assert.True(prompted);
        Assert.Equal(1, Play.Held("ADN Hest"));
        Assert.Equal(0, Play.Held("Extractor de ADN Vacio"));
        // Opens the inventory and crafts the link from the crafting tab, with "5" steps between
        // the clicks, then closes the inventory.
        Play.Type("i", "click:TabCrafteo", "click:Enlace", "5", "click:CraftEnlaceNeuronalHest", "5", "i", "");
        Select("Enlace Neuronal Hest");
        for (int i = 0; i < 10 && !hest.tamed; i++) EBeside(hest);
        Assert.True(hest.tamed);
        Assert.Equal(0, Play.Held("Enlace Neuronal Hest"));

        Vector3 from = hest.transform.position;
        // Walks north or south depending on which side of y 395 the hest stands. The asserts then
        // require it to have moved over 5 units and to be within 10.5 of the player.
        Play.Type((from.y > 395 ? "s" : "w") + " 120", "90");      // 20 units away: it comes to within 10
        Assert.True(Vector3.Distance(from, hest.transform.position) > 5);
        Assert.True(Distance(hest) <= 10.5f);

        Play.WalkTo(hest.transform.position.x + 2, hest.transform.position.y);
        // Up to three E presses until the hest reports mount.
        for (int i = 0; i < 3 && !hest.mount; i++) Play.Type("e", "");
        Assert.True(hest.mount);
        from = hest.transform.position;
        Play.Type("d 30");                                        // ridden at one and a half times the player's speed
        Assert.InRange(hest.transform.position.x - from.x, 6f, 8f);
        // While ridden, the hest and the player share one position.
        Assert.Equal(hest.transform.position, Player());
        // E dismounts, and the walk east afterwards leaves the player over 4 units past the hest,
        // so it no longer carries them.
        Play.Type("e", "", "d 30");
        Assert.False(hest.mount);
        Assert.Equal(Actions.PlayerAction.caminar, PlayerController.instance.action);
        Assert.True(Player().x > hest.transform.position.x + 4);

        Play.WalkTo(Player().x, 420);
        Play.WalkTo(390, 420);
        Play.Type("w 60", "200", "s 30", "200");
        Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);
        // The scene was loaded again, so the hest is looked up anew; the old reference is not the
        // live one.
        hest = Object.FindObjectsOfType<HeastScript>().Single();
        Assert.True(hest.tamed);
        Assert.Contains(hest, Animals.instance.animals);
    }

    [Fact]
    public void TheDobertoadFollowsIntoTheMineFindsItsOreAndComesBackAlone()
    {
        Play.NewGame();
        DobertoadScript toad = Object.FindObjectsOfType<DobertoadScript>().Single();
        // The link is given directly instead of crafted, and the "5" step comes before selecting
        // it.
        GameManager.instance.AddItem("Enlace Neuronal Dobertoad", 1);
        Play.Type("5");
        Select("Enlace Neuronal Dobertoad");
        for (int i = 0; i < 10 && !toad.tamed; i++) EBeside(toad);
        Assert.True(toad.tamed);
        GameManager.instance.AddItem("Mejora Dobertoad", 1);
        Play.Type("5");
        Select("Mejora Dobertoad");
        Play.Type("e", "");
        Assert.True(toad.upgraded);

        Play.WalkTo(380, 420);
        Play.WalkTo(390, 412);
        Play.Type("s 20", "200");
        Assert.Equal("CrazyJungle_Mina", SceneManager.GetActiveScene().name);
        // After entering the mine scene, the toad is found again and must still be following,
        // upgraded and near the player.
        toad = Object.FindObjectsOfType<DobertoadScript>().Single();
        Assert.True(toad.targetPlayer);
        Assert.True(toad.upgraded);
        Assert.True(Distance(toad) < 3);
        GameManager.instance.AddItem("Hierrium", 1);
        Play.Type("5");
        Select("Hierrium");
        Play.Type("e", "", "5");
        Assert.True(toad.dobertoadtarget);
        Assert.Equal("Hierrium", toad.targetOre.name);
        Assert.NotEqual(toad.color[4], toad.light.color);           // no longer the idle colour
        Assert.Equal(0, Play.Held("Hierrium"));
        // The found tile mined out: the toad drops it and finds another.
        Tilemap ore = GameObject.Find("Minerales").GetComponent<Tilemap>();
        // Clears the tile at the toad's private found position. After a "5" step, that field must
        // point at a tile that exists, showing it moved to another ore tile.
        ore.SetTile(Found(toad), null);
        Play.Type("5");
        Assert.True(ore.HasTile(Found(toad)));

        Play.Type("s 20", "200");
        Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);
        Assert.True(Object.FindObjectsOfType<DobertoadScript>().Single().targetPlayer);
    }

    [Fact]
    public void TheRhinoGivesItsPointsToTheRoomItSitsByAndTakesThemBackOnce()
    {
        Play.NewGame();
        GameManager.instance.AddItem("Enlace Neuronal Rhinoelefante", 2);
        Play.BuildRoom();
        Play.Type("m", "5");
        Estructura room = BuildingsStatus.instance.estructuras.Single();
        RhinoelefanteScript rhino = Object.FindObjectsOfType<RhinoelefanteScript>().Single();
        Select("Enlace Neuronal Rhinoelefante");
        for (int i = 0; i < 10 && !rhino.tamed; i++) EBeside(rhino);
        Assert.True(rhino.tamed);
        // Sat (right click) beside the room and called back (E); then the same far from it.
        foreach (int x in new[] { 395, 380 })
        {
            Play.WalkTo(x + 2, 409);
            // The rhino is placed exactly at x, so the room's total depends only on which x is
            // used.
            rhino.transform.position = new Vector3(x, 409, 0);
            Play.Type("", "rightclick", "");
            // At x 395 the room's total rises from 49 to 59; at 380 it stays 49. After E, 49 again
            // shows the points are returned once.
            Assert.Equal(x == 395 ? 59 : 49, room.GetTotalRE());
            Play.Type("e", "");
            Assert.Equal(49, room.GetTotalRE());
        }
    }
}
