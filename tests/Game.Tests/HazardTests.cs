/*
 * Tests the two hazards that hold the player in place: the trap plant in the jungle and the
 * penguin in Iceland. While the player is held, the player's action is DISACTIVE, the instruction
 * text names the hazard, and pressing space fills a bar until the player is let go. The helpers
 * read the position, that text and the held state, and count the presses needed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HazardTests
{
    static Vector3 Player() { return PlayerController.instance.transform.position; }
    static string Prompt() { return GameObject.Find("InstructionsText").GetComponent<Text>().text; }
    static bool Held() { return PlayerController.instance.action == Actions.PlayerAction.DISACTIVE; }
    /// <summary>
    /// Presses space with an empty frame after each press while the player stays held, at most 40
    /// times, and returns how many presses it took; both hazards expect 16 to 20.
    /// </summary>
    static int Mash() { int n = 0; for (; n < 40 && Held(); n++) Play.Type("space", ""); return n; }

    [Fact]
    public void TheTrapPlantPinsThePlayerAndThePenguinSwallowsThemUntilTheBarIsFilledBySpace()
    {
        Play.NewGame();
        // Standing 1.5 to the right of the plant, one step left walks into it.
        Play.WalkTo(323.5f, 412.5f);                              // the trap plant stands at (322, 412)
        Play.Type("a 10", "60");
        Assert.True(Held());
        Assert.StartsWith("Estas atrapado!", Prompt());
        Play.Type("d 30", "60");
        Assert.Equal(new Vector3(322, 412.5f, 0), Player());        // pinned
        Assert.InRange(Mash(), 16, 20);
        Assert.Equal(new Vector3(324, 412.5f, 0), Player());        // thrown clear
        Assert.False(GameObject.Find("ClickBar"));

        Play.WalkTo(380, 420);
        Play.WalkTo(390, 420);
        Play.Type("w 60", "200");
        Assert.Equal("Iceland", SceneManager.GetActiveScene().name);
        Penguin_Script penguin = Object.FindObjectOfType<Penguin_Script>();
        // Each frame steps toward the penguin on each axis where it is more than 0.3 away, for at
        // most 1200 frames, until it has eaten the player.
        for (int i = 0; i < 1200 && !penguin.eaten; i++)
        {
            Vector3 p = penguin.transform.position;
            Play.Type((p.x > Player().x + 0.3f ? "d " : p.x < Player().x - 0.3f ? "a " : "") + (p.y > Player().y + 0.3f ? "w" : p.y < Player().y - 0.3f ? "s" : ""));
        }
        Play.Type("");
        Assert.True(Held());
        Assert.StartsWith("Penguin te ha comido!", Prompt());
        Assert.InRange(Mash(), 16, 20);
        // Once the bar is filled, eaten is cleared; the 30-frame run left then checks that the
        // penguin does not catch the player again at once.
        Assert.False(penguin.eaten);
        float x = Player().x;
        Play.Type("a 30");                                         // and runs from it
        Assert.True(Player().x < x - 4);
        Assert.False(penguin.eaten);
    }
}
