/*
 * One inventory slot that handles keyboard selection, pointer clicks, drag-and-drop swaps and
 * hover names. Slots whose keyAction is 1 to 8 form the quick-access bar: pressing that number
 * key, or a shared selection equal to it, selects the slot. Pressing P while the slot is selected
 * drops one unit in front of the player. Selecting clears the quick-access slots, refills them
 * from GameManager for normal or building mode, then presses this slot's ItemButton. Held items
 * live in GameManager's itemsHeld and numberOfItems arrays, indexed by each ItemButton's
 * buttonValue.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Slot : MonoBehaviour, IDropHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{

    private ItemButton thisButton;
    public int keyAction;
    /// <summary>
    /// Shared by all slots: the keyAction of the currently selected slot, which every slot's Update
    /// compares with its own.
    /// </summary>
    public static int selected;

    /// <summary>
    /// Set once TrySelect has run, so Update does not select this slot again every frame; cleared
    /// when another slot becomes the selection.
    /// </summary>
    public bool thisSelected;

    /// <summary>
    /// Returns 1 when the slot has any child and 0 otherwise, so it is not a count.
    /// </summary>
    public int item
    {
        get
        {
            if (transform.childCount > 0)
            {
                return 1;
            }

            return 0;
        }
    }

    public bool ifEmpty;

    public void Start()
    {
        thisButton = GetComponent<ItemButton>();
        
    }

    public void Update()
    {
        // Only keyAction values 1 to 8 respond to number keys; any other value is selected only
        // through building mode.
        if (keyAction > 0 && keyAction < 9)
        {
            // keyAction + "" gives a key name such as "3". Matching selected keeps the slot
            // selected after its key is released.
            if (Input.GetKeyDown(keyAction + "") || selected == keyAction)
            {

                // An unselected slot is selected first. Once it is selected, P drops an item only
                // when the player's action is not DISACTIVE, the scene is not Tutorial and the
                // button has a child.
                if (!thisSelected)
                {
                    TrySelect();
                }
                else if (Input.GetKeyDown(KeyCode.P) && PlayerController.instance.action != Actions.PlayerAction.DISACTIVE)
                {
                    if (!SceneManager.GetActiveScene().name.Equals("Tutorial"))
                    {
                        if (thisButton.transform.childCount > 0)
                        {
                            ThrowItem();
                        }

                    }

                }

            }
            else
            {
                // Any slot that is neither pressed nor the shared selection is drawn unhighlighted
                // and marked unselected.
                transform.GetComponent<Image>().color = new Color32(83, 85, 89, 66);
                thisSelected = false;
            }

        }

        // In building mode, a slot is also selected whenever the shared selection equals its
        // keyAction, whatever that value is.
        if (BuildingModeScript.instance.buildingMode)
        {
            if (selected == keyAction)
            {

                if (!thisSelected)
                {
                    TrySelect();
                }

            }
            else
            {
                transform.GetComponent<Image>().color = new Color32(83, 85, 89, 66);
                thisSelected = false;
            }

        }

        // Refreshed each frame from the child count; OnDrop reads this cached flag instead of
        // calling IfEmpty.
        if (transform.childCount > 0)
        {
            ifEmpty = false;
        }
        else
        {
            ifEmpty = true;
        }

    }

    /// <summary>
    /// Ignored while a drag is in progress, which is when drawingButton is set. A left click
    /// selects a quick-access slot, or any slot in building mode. A right click outside the
    /// Tutorial scene deletes one unit of the held item unless the slot is empty or holds a tool or
    /// stone.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.instance.drawingButton == null)
        {

            if (keyAction > 0 && keyAction < 9 || BuildingModeScript.instance.buildingMode)
            {

                if (eventData.button == PointerEventData.InputButton.Left)
                {
                    SelectSlot();
                }

            }

            if (eventData.button == PointerEventData.InputButton.Right)
            {
                if (!SceneManager.GetActiveScene().name.Equals("Tutorial"))
                {
                    
                    // IfEmpty is checked first, so the item lookups in IfTool and IfStone only run
                    // on a filled slot.
                    if (!IfEmpty() && !IfTool() && !IfStone())
                    {
                        GameManager.instance.DeleteItem(GameManager.instance.itemsHeld[thisButton.buttonValue], 1);
                    }

                }

            }

        }

    }

    /// <summary>
    /// Selects this slot and records it as QuickAccessInv's selectedSlot, which PressButton uses
    /// after a successful placement.
    /// </summary>
    public void TrySelect()
    {
        SelectSlot();
        thisSelected = true;
        QuickAccessInv.instance.selectedSlot = this;
    }

    private void ThrowItem()
    {
        // The item is looked up by the sprite name of the second Image under the selected
        // quick-access button; selected - 1 maps keys 1 to 8 onto QAbuttons 0 to 7.
        Item newItem = GameManager.instance.GetItemDetails(GameManager.instance.QAbuttons[selected-1].GetComponentsInChildren<Image>()[1].sprite.name);

        // Tools are never dropped. If the lookup or a component access throws, the catch returns
        // before DeleteItem, so the inventory is unchanged.
        try
        {
            if (!newItem.isTool)
            {
                // These settings are made on the looked-up object before Instantiate clones it, so
                // the dropped copy draws on the Background layer at order 100 and unit scale.
                newItem.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
                newItem.GetComponent<SpriteRenderer>().sortingOrder = 100;

                newItem.transform.localScale = new Vector2(1f, 1f);

                // Drops 1.8 units ahead in the facing direction; with both move values at 0 it
                // drops below, so the unit removed is always spawned.
                if (PlayerController.instance.animator.GetFloat("moveX") > 0)
                {
                    Instantiate(newItem, new Vector3(PlayerController.instance.transform.position.x + 1.8f, PlayerController.instance.transform.position.y, PlayerController.instance.transform.position.z), Quaternion.identity);
                }
                else if (PlayerController.instance.animator.GetFloat("moveX") < 0)
                {
                    Instantiate(newItem, new Vector3(PlayerController.instance.transform.position.x - 1.8f, PlayerController.instance.transform.position.y, PlayerController.instance.transform.position.z), Quaternion.identity);
                }
                else if (PlayerController.instance.animator.GetFloat("moveY") > 0)
                {
                    Instantiate(newItem, new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y + 1.8f, PlayerController.instance.transform.position.z), Quaternion.identity);
                }
                else
                {
                    Instantiate(newItem, new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y - 1.8f, PlayerController.instance.transform.position.z), Quaternion.identity);
                }

                GameManager.instance.DeleteItem(GameManager.instance.QAbuttons[selected-1].GetComponentsInChildren<Image>()[1].sprite.name, 1);
            }
        }
        catch { }
        
    }

    /// <summary>
    /// Highlights this slot and makes it the shared selection. It then empties and refills the
    /// quick-access slots, with building items in building mode, and presses the ItemButton last,
    /// after the refill.
    /// </summary>
    private void SelectSlot()
    {
        transform.GetComponent<Image>().color = new Color32(0, 0, 0, 100);
        selected = keyAction;
        GameManager.instance.VaciarSlotsQA();

        if (!BuildingModeScript.instance.buildingMode)
        {
            GameManager.instance.ShowItemsInQA();
        }
        else
        {
            GameManager.instance.ShowItemsBuilding();
        }
        
        thisButton.Press();
        
    }

    public void OnDrop(PointerEventData eventData)
    {

        // A swap happens only while a drag is active and this slot holds something. The inventory
        // entries are swapped first; then this slot's icon moves to the drag's start parent and
        // the dragged icon moves here.
        if (GameManager.instance.drawingButton != null && DragHandler.itemBeingDragged != null && !ifEmpty)
        {
            SwapItemsInHeld();

            try
            {
                transform.GetComponentsInChildren<Image>()[1].transform.SetParent(DragHandler.startParent);
                DragHandler.itemBeingDragged.transform.SetParent(transform);
                GameManager.instance.drawingButton = null;
            }
            catch
            {
                // drawingButton is cleared on both paths; if moving the icons fails, the
                // quick-access slots are also emptied.
                GameManager.instance.drawingButton = null;
                GameManager.instance.VaciarSlotsQA();
            }

        }

    }

    /// <summary>
    /// Swaps the item name, count, amount text and image references between the dragged ItemButton
    /// and this slot's button through temporaries; an exception ends the swap at that point without
    /// an error.
    /// </summary>
    private void SwapItemsInHeld()
    {
        try
        {
            string tempItemsHeld = GameManager.instance.itemsHeld[GameManager.instance.drawingButton.buttonValue];
            int tempNumberOfItems = GameManager.instance.numberOfItems[GameManager.instance.drawingButton.buttonValue];
            Text tempAmountText = GameManager.instance.drawingButton.amountText;
            Image tempSprite = GameManager.instance.drawingButton.buttonImage;

            GameManager.instance.itemsHeld[GameManager.instance.drawingButton.buttonValue] = GameManager.instance.itemsHeld[thisButton.buttonValue];
            GameManager.instance.itemsHeld[thisButton.buttonValue] = tempItemsHeld;

            GameManager.instance.numberOfItems[GameManager.instance.drawingButton.buttonValue] = GameManager.instance.numberOfItems[thisButton.buttonValue];
            GameManager.instance.numberOfItems[thisButton.buttonValue] = tempNumberOfItems;

            GameManager.instance.drawingButton.amountText = thisButton.amountText;
            GameManager.instance.drawingButton.buttonImage = thisButton.buttonImage;

            thisButton.amountText = tempAmountText;
            thisButton.buttonImage = tempSprite;
        }
        catch { }
    }

    /// <summary>
    /// Looks up the held item's details by name at this button's index; OnPointerClick only calls
    /// it once IfEmpty is false.
    /// </summary>
    private bool IfTool()
    {
        if (GameManager.instance.GetItemDetails(GameManager.instance.itemsHeld[thisButton.buttonValue]).isTool)
        {
            return true;
        }
        else
        {
            return false;
        }    
    }

    /// <summary>
    /// Same lookup as IfTool, but tests the stone flag.
    /// </summary>
    private bool IfStone()
    {
        if (GameManager.instance.GetItemDetails(GameManager.instance.itemsHeld[thisButton.buttonValue]).isStone)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IfEmpty()
    {
        if (transform.childCount > 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (GameMenu.instance.windows[0].activeInHierarchy)
        {
            try
            {
                // The item's string form is cut at the first '(', so for example "Pickaxe (Item)"
                // becomes "Pickaxe " with a trailing space; any failure leaves the label
                // unchanged.
                string thingToSplit = GameManager.instance.GetItemDetails(GameManager.instance.itemsHeld[thisButton.buttonValue]) + "";
                string[] cleaned = thingToSplit.Split('(');
                GameMenu.instance.pointedItemTagText.text = cleaned[0];
            }
            catch { }

        }
    }

    /// <summary>
    /// Clears the hover name only while the first GameMenu window is open, matching the condition
    /// in OnPointerEnter.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (GameMenu.instance.windows[0].activeInHierarchy)
        {
            GameMenu.instance.pointedItemTagText.text = "";
        }
    }
}
