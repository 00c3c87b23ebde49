/*
 * Recipe asset that lists input and output item amounts and checks the player's held items against
 * the inputs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class CraftingRecipes : ScriptableObject
{
    public bool found;
    public List<ItemAmount> Materials;
    public List<ItemAmount> Results;
    /// <summary>
    /// Each material needs one held stack of at least its amount, matched by name in GameManager's
    /// parallel itemsHeld and numberOfItems lists. Separate stacks are not added together, and an
    /// empty Materials list passes.
    /// </summary>
    public bool CanCraft()
    {
        foreach (ItemAmount itemAmount in Materials)
        {
            found = false;
            for(int i=0; i< GameManager.instance.itemsHeld.Count; i++)
            {
                if (GameManager.instance.itemsHeld[i] == itemAmount.item.name && GameManager.instance.numberOfItems[i] >= itemAmount.amount)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                return false;
            }
        }
        return true;
    }
}
