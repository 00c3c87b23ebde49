using UnityEngine;
using Xunit;

public class GatheringTests
{
    [Fact]
    public void CuttingATreeDownAddsItsWoodAndXp()
    {
        Play.NewGame();
        int xp = CharacterStats.instance.currentXp;
        Play.Type("alpha1", "5", "d 15", "5", "click 60", "30");
        Assert.True(GameObject.Find("Arbol") == null);
        Assert.Equal(1, GameManager.instance.numberOfItems[GameManager.instance.itemsHeld.IndexOf("Madera")]);
        Assert.Equal(xp + 20, CharacterStats.instance.currentXp);
    }
}
