/*
 * Each test starts a new game, picks a tool by its quick-access key (slot 1 is the axe and slot 2
 * the pickaxe, the first two starting tools), faces an object and holds the click. The tests then
 * check that the object is gone and what the inventory and XP gained; the last test checks which
 * object the cursor picks under the pointer.
 */
using UnityEngine;
using Xunit;

public class GatheringTests
{
    [Fact]
    public void CuttingATreeDownAddsItsWoodAndXp()
    {
        Play.NewGame();
        // XP is read after the new game has started, so the assertion counts only the felling: 20
        // more.
        int xp = CharacterStats.instance.currentXp;
        Play.Type("alpha1", "5", "d 15", "5", "click 60", "30");
        Assert.True(GameObject.Find("Arbol") == null);
        Play.Type("d 10", "10");
        Assert.Equal(1, Play.Held("Madera"));
        Assert.Equal(xp + 20, CharacterStats.instance.currentXp);
    }

    [Fact]
    public void MiningLuckDoublesTheDropAndOnlyThePickaxeHurtsARock()
    {
        Play.NewGame();
        CharacterStats.instance.miningLuck = 2;
        // Slot 1 holds the axe, so this swing must leave the rock standing.
        Play.Type("alpha1", "5", "a 15", "5", "click 60", "30");
        Assert.True(GameObject.Find("Roca") != null);
        Play.Type("alpha2", "5", "click 60", "30", "a 10", "d 12", "w 6", "30");
        Assert.True(GameObject.Find("Roca") == null);
        // With miningLuck 2, the one rock gives 2 Piedra instead of a single unit.
        Assert.Equal(2, Play.Held("Piedra"));
    }

    [Fact]
    public void AClickPicksTheObjectUnderThePointerAboveTheMiddleOfTheScreen()
    {
        Play.NewGame();
        // The first line only moves the pointer to world point (390, 423); the click comes with
        // the second, and the empty line gives a frame for the hit to be recorded.
        Play.Type("at:390:423", "at:390:423 click", "");
        Assert.Equal("Pasto", CursorController.hitObject ? CursorController.hitObject.name : null);
    }
}
