/*
 * Inventory slot button. Press selects the item at buttonValue in GameManager.itemsHeld into the
 * quick-access bar. For an empty or out-of-range slot it hides the label and sprite and unequips
 * the boat, consumable and tool.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour
{

    public Image buttonImage;
    public Text amountText;


    public int buttonValue;

    public void Press()
    {
        // Any exception from these calls is caught and ignored.
        try {

            // The bounds check comes before the index, and an empty name counts as an empty slot.
            if (buttonValue < GameManager.instance.itemsHeld.Count && GameManager.instance.itemsHeld[buttonValue] != "")
            {
                QuickAccessInv.instance.SelectItem(GameManager.instance.GetItemDetails(GameManager.instance.itemsHeld[buttonValue]));
            }
            else
            {

                QuickAccessInv.instance.itemNameLabel.gameObject.SetActive(false);
                QuickAccessInv.instance.EquippedObjectSprite.enabled = false;
                PlayerController.instance.EquipBoat(null);
                PlayerController.instance.EquipConsumible(null);
                PlayerController.instance.ChangeTool(null);
            }
        }
        catch{ }

       
    }
}
