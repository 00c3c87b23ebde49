/*
 * Tests the basic controls. Holding D and then S moves the player right and down by more than one
 * unit each. The quick-access key for slot 2 equips the pickaxe as the player's first child. A
 * right-click on a slot holding a single Madera removes the item entirely.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void AxesMoveThePlayerTheWayPressed()
    {
        Play.NewGame();
        Vector3 start = PlayerController.instance.transform.position;
        Play.Type("d 30");
        Assert.True(PlayerController.instance.transform.position.x > start.x + 1);
        Play.Type("20", "s 30");
        Assert.True(PlayerController.instance.transform.position.y < start.y - 1);
    }

    [Fact]
    public void QuickAccessEquipsTheToolAndDiscardsTheLastUnit()
    {
        Play.NewGame();
        Play.Type("alpha2", "5");
        // Equipping creates a copy of the pickaxe prefab, which becomes the player's first child.
        Assert.Equal("Pico(Clone)", PlayerController.instance.transform.GetChild(0).name);
        Assert.NotNull(PlayerController.instance.GetComponentInChildren<Pico>(true));

        GameManager.instance.AddItem("Madera", 1);
        Play.Type("5");
        int slot = GameManager.instance.itemsHeld.IndexOf("Madera");
        // Slot names count from one, like the alpha keys; the right-click drops the only unit, so
        // the name leaves itemsHeld.
        Play.Type("rightclick:Slot" + (slot + 1), "5");
        Assert.DoesNotContain("Madera", GameManager.instance.itemsHeld);
    }
}
