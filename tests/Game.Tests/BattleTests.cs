/*
 * Drives two stage battles end to end through Play's scripted input, then checks the active scene,
 * the PlataformLifes count, held items and total experience. Each test begins with Play.NewGame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Experience as one running number: the xpLevels entries for levels 0 through playerLevel plus
    /// currentXp, so a level-up between readings hides no gained points; at playerLevel 2 it adds
    /// the first three entries.
    /// </summary>
    static int TotalXp() { return CharacterStats.instance.xpLevels.Take(CharacterStats.instance.playerLevel + 1).Sum() + CharacterStats.instance.currentXp; }

    [Fact]
    public void TheElderStoneStartsMeothorAFallRestartsItAndReachingTheStoneGivesItAnd1500Xp()
    {
        Play.NewGame();
        int xp = TotalXp();
        Play.WalkTo(405, 425);
        Play.Type("q", "60");
        Assert.Equal("Meothor", SceneManager.GetActiveScene().name);

        // The one life lost, the battle ends once: back by the stone, which starts it again.
        Play.Type("a 50", "90", "200");
        Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);
        Assert.Equal(0, GameManager.instance.GetComponent<PlataformLifes>().plataformLives);
        Play.Type("q", "60");
        Assert.Equal("Meothor", SceneManager.GetActiveScene().name);

        // With a life to spare, walking off the ground's left end and falling out of view starts the stage again.
        GameManager.instance.GetComponent<PlataformLifes>().plataformLives = 2;
        Play.Type("a 50", "90");
        Assert.Equal("Meothor", SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameManager.instance.GetComponent<PlataformLifes>().plataformLives);

        // Two jumps up the steps to the stone.
        Play.Type("d 30", "d space 55", "d", "d space 50", "300");
        Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Play.Held("Elderstone"));
        // Checked as a difference from the reading taken before the stage, so the starting
        // experience doesn't matter.
        Assert.Equal(xp + 1500, TotalXp());
        Assert.True(Vector3.Distance(new Vector3(405, 425, 0), PlayerController.instance.transform.position) < 0.5f);
        Assert.Null(GameObject.Find("Elder Stone"));
    }

    [Fact]
    public void TheIceEagleStartsTheOnixBattleAndTheLastLifeLostReturnsWithoutTheStone()
    {
        Play.NewGame();
        Play.Type("w 60", "200");
        Play.WalkTo(92, 100);
        // Read after the walk, so only the battle could change it; the loss must leave it equal.
        int xp = TotalXp();
        Play.Type("q", "60");
        Assert.Equal("Ice-Eagle", SceneManager.GetActiveScene().name);
        Play.Type("a 50", "90", "200");
        Assert.Equal("Iceland", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Play.Held("Hiverstone"));
        Assert.Equal(0, GameManager.instance.GetComponent<PlataformLifes>().plataformLives);
        Assert.Equal(xp, TotalXp());
        // Unlike the Elder Stone after a win, the Ice Eagle object is still found after a loss.
        Assert.NotNull(GameObject.Find("Ice Eagle"));
    }
}
