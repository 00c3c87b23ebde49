/*
 * CanCraft is checked here against a bare GameManager whose held lists are filled by hand, and the
 * crafting window is checked in a full game. The assembly attribute turns off xunit parallel runs,
 * because the tests share static singletons such as GameManager.instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CraftingRecipesTests
{
    /// <summary>
    /// Recipe materials are Item components, so each needs its own GameObject with the name set.
    /// </summary>
    static Item Named(string name)
    {
        Item item = new GameObject(name).AddComponent<Item>();
        item.itemName = name;
        return item;
    }

    [Fact]
    public void CanCraftNeedsTheWholeAmountInOneSlot()
    {
        // Engine.Reset is called first, then a new GameManager is assigned to the static instance,
        // so the held lists start empty.
        Engine.Reset();
        GameManager.instance = new GameObject("gameManager").AddComponent<GameManager>();
        var recipe = ScriptableObject.CreateInstance<CraftingRecipes>();
        recipe.Materials = new List<ItemAmount> { new ItemAmount { item = Named("Madera"), amount = 3 } };
        GameManager.instance.itemsHeld.AddRange(new[] { "Piedra", "Madera" });
        GameManager.instance.numberOfItems.AddRange(new[] { 5, 3 });
        // With 3 Madera held against a need of 3, the check passes; at 2 it fails.
        Assert.True(recipe.CanCraft());

        GameManager.instance.numberOfItems[1] = 2;
        Assert.False(recipe.CanCraft());

        // The slot becomes 9 Hoja, so Madera is no longer held, and the count in that slot for
        // another name does not count toward it.
        GameManager.instance.itemsHeld[1] = "Hoja";
        GameManager.instance.numberOfItems[1] = 9;
        Assert.False(recipe.CanCraft());
    }
}

public class CraftingWindowTests
{
    [Fact]
    public void CraftingExchangesMaterialsForTheResultAndXp()
    {
        Play.NewGame();
        GameManager.instance.AddItem("Madera", 3);
        int xp = CharacterStats.instance.currentXp;
        Play.Type("5", "i", "click:TabCrafteo", "5");
        // With only this Madera, the hydraulic pick recipe shows no craft button.
        Assert.False(GameObject.Find("RecetaPicoHidraulico").GetComponent<RecipeeBar>().craftButton.gameObject.activeSelf);
        Play.Type("click:CraftAntorcha", "5");
        // The torch craft takes one Madera from the three (3 to 2), leaves 2 Antorcha and adds 50
        // XP.
        Assert.Equal(2, GameManager.instance.numberOfItems[GameManager.instance.itemsHeld.IndexOf("Antorcha")]);
        Assert.Equal(2, GameManager.instance.numberOfItems[GameManager.instance.itemsHeld.IndexOf("Madera")]);
        Assert.Equal(xp + 50, CharacterStats.instance.currentXp);
    }
}
