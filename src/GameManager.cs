/*
 * Keeps the inventory as two parallel lists, item names and counts at the same index, where ""
 * marks an empty slot, and draws it into eight quick-access buttons, a menu grid for entries past
 * the eighth and, in building mode, a bar of construction items. AddItem, DeleteItem and
 * DeleteItems change the lists; SortItems packs items to the front, and a Show method then
 * redraws. Because redrawing adds a new icon child to a button, the Vaciar methods clear slots
 * first. Update drops entries whose count fell to zero, and item details are looked up by name in
 * referenceItems.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NaughtyAttributes;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [BoxGroup("Catalogo de Items")]
    public List<Item> referenceItems = new List<Item>();
    [BoxGroup("Botones de QA")]
    public List<ItemButton> QAbuttons;

    [BoxGroup("Items en el inventario")]
    public List<string> itemsHeld = new List<string>();

    [BoxGroup("Cantidad por item")]
    public List<int> numberOfItems = new List<int>();

    [BoxGroup("God Mode")]
    [InfoBox("Se te agregan automáticamente todos los items al iniciar el juego.")]
    public bool godMode;

    [ReadOnly]
    public ItemButton drawingButton;

    [ReadOnly]
    public bool gameMenuOpen;

    /// <summary>
    /// Used as the buttonValue of the next menu button created past the first eight;
    /// VaciarSlotsMenu resets it to 8.
    /// </summary>
    public int nextButtonValue = 8;

    public ItemButton itemButton;

    public GameObject buildButton;

    public GameObject textPrefab;

    public bool darkness;

    /// <summary>
    /// When set, Start restores saved data a second later instead of restarting the storm.
    /// </summary>
    public bool load;


    System.Collections.IEnumerator MyCoroutine()
    {
        // LoadData runs one second after Start, and load is cleared once it has run.
        yield return new WaitForSeconds(1f); //1-second pause
        GetComponent<SaveAndLoad>().LoadData();
        load = false;
    }



    void Start()
    {
        // A manager in a reloaded scene gives way to the one kept across loads.
        if (instance == null) instance = this;
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        // Runs first so QAbuttons point at this scene's buttons before anything is drawn.
        LoadSceneMode();

        if(load){    
            StartCoroutine(MyCoroutine());
        }
        else{
            GetComponent<Tormenta>().restartStorm();
        }

        // God mode appends every catalogue item with a count of 120 and no padding. Otherwise,
        // starting from an empty inventory, the four starting items plus four empty slots make
        // eight entries, one per quick-access button.
        if (godMode)
        {
            for (int i = 0; i < referenceItems.Count; i++)
            {
                itemsHeld.Add(referenceItems[i].itemName);
                numberOfItems.Add(120);
            }
        }
        else
        {
            AddItem("hacha lv1", 1);
            AddItem("Pico LV1", 1);
            AddItem("Hoover LV1", 1);
            AddItem("Extractor de ADN Vacio", 1);

            for (int i = 0; i < 4; i++)
            {
                itemsHeld.Add("");
                numberOfItems.Add(0);
            }
        }

        ShowItemsInQA();

        // The quick-access scroll view starts disabled; the empty catch covers a missing
        // QuickAccessInv.
        try{
            QuickAccessInv.instance.scrollRect.GetComponent<ScrollRect>().enabled = false;
            QuickAccessInv.instance.scrollbar.enabled = false;
            QuickAccessInv.instance.scrollbar.gameObject.SetActive(false);


        }
        catch{

        }

    }

    public void Update()
    {
        // Removes items whose count dropped to zero or below; empty slots are padding and stay.
        // Removing shifts later items down one place, so the next item is skipped this frame and
        // handled on the next.
        for (int i = 0; i < itemsHeld.Count; i++)
        {
            if (numberOfItems[i] <= 0 && itemsHeld[i] != "")
            {
                itemsHeld.RemoveAt(i);
                numberOfItems.RemoveAt(i);
                // VaciarSlots packs the lists and redraws the bars after the removal.
                VaciarSlots(i);

            }

        }
    }

    /// <summary>
    /// Puts each ItemButton in the scene whose buttonValue is below 8 into QAbuttons at that index,
    /// so buttonValue is the slot number; buttons with higher values are left out. QAbuttons needs
    /// at least eight entries here or the indexer throws. QALoaded is raised afterwards.
    /// </summary>
    public void LoadSceneMode()
    {

        ItemButton[] sceneButtons = FindObjectsOfType<ItemButton>();

        for (int i = 0;  i< sceneButtons.Length; i++)
        {

            if (sceneButtons[i].buttonValue < 8)
            {
                QAbuttons[sceneButtons[i].buttonValue] = sceneButtons[i];
            }
        }

        ThormentEvents.QALoaded.Invoke();
    }

    /// <summary>
    /// Draws only while the first menu window is open. It clears the grid, then adds one button for
    /// each entry past the first eight, which the quick-access bar already shows. extraMenuSlots is
    /// 0 at this point because VaciarSlotsMenu has just emptied the list, so the loop starts at
    /// index 8. Any exception stops drawing without a message.
    /// </summary>
    public void ShowItemsInMenu()
    {
        try
        {
            if (GameMenu.instance.windows[0].gameObject.activeInHierarchy)
            {
                VaciarSlotsMenu();

                if (itemsHeld.Count > 8)
                {
                    int extraMenuSlots = GameMenu.instance.itemButtons.Count;

                    for (int i = 8 + extraMenuSlots; i < itemsHeld.Count; i++)
                    {
                        // An entry with no count is blanked, the lists are packed and the method
                        // starts over, so the menu is rebuilt from the packed lists.
                        if (numberOfItems[i] <= 0)
                        {
                            itemsHeld[i] = "";
                            SortItems();
                            ShowItemsInMenu();
                            break;
                        }

                        ItemButton newItemButton = Instantiate(itemButton);

                        newItemButton.transform.SetParent(GameObject.Find("InvButtons").transform);

                        GameMenu.instance.itemButtons.Add(newItemButton);

                        newItemButton.buttonImage.sprite = GetItemDetails(itemsHeld[i]).itemSprite;
                        newItemButton.GetComponent<Slot>().keyAction = 100;
                        newItemButton.amountText.text = numberOfItems[i].ToString();
                        // With twelve entries, the buttons for indices 8 to 11 get buttonValue 8
                        // to 11 because nextButtonValue starts at 8 after clearing.
                        newItemButton.buttonValue = nextButtonValue;
                        newItemButton.transform.localScale = new Vector3Int(1, 1, 1);

                        nextButtonValue++;
                    }
                }
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Visits one slot per inventory entry, capped by QAbuttons.Count; in building mode only as
    /// many slots as there are construction items. A button with an icon child just has its count
    /// refreshed from the entry its buttonValue points to, while an empty button gets a new icon
    /// for the entry at the same index. A count of zero or less removes that entry, and the loop
    /// stops after VaciarSlots redraws everything.
    /// </summary>
    public void ShowItemsInQA()
    {
        int numberOfItemsInQA = itemsHeld.Count;

        try
        {
            if (BuildingModeScript.instance.buildingMode)
            {
                numberOfItemsInQA = 0;
                for (int i = 0; i < itemsHeld.Count; i++)
                {
                    if (itemsHeld[i] != "" && GetItemDetails(itemsHeld[i]).isConstruccion) numberOfItemsInQA++;
                }
            }
        }
        catch
        {
        }

        for (int i = 0; i < numberOfItemsInQA; i++)
        {
            if (i < QAbuttons.Count)
            {
                try
                {
                    if (QAbuttons[i].transform.childCount > 0)
                    {
                        if (numberOfItems[QAbuttons[i].buttonValue] <= 0)
                        {
                            itemsHeld.RemoveAt(QAbuttons[i].buttonValue);
                            numberOfItems.RemoveAt(QAbuttons[i].buttonValue);
                            VaciarSlots(i);
                            break;
                        }

                        QAbuttons[i].amountText.text = numberOfItems[QAbuttons[i].buttonValue].ToString();
                    }
                    else if (itemsHeld[i] != "")
                    {
                        // Clones the second Image found in the itemButton prefab under the slot;
                        // the Text inside the clone becomes the count label.
                        Image newImage = Instantiate(itemButton.GetComponentsInChildren<Image>()[1], QAbuttons[i].transform);
                        QAbuttons[i].buttonImage = newImage;
                        QAbuttons[i].amountText = newImage.GetComponentInChildren<Text>();
                        QAbuttons[i].buttonImage.sprite = GetItemDetails(itemsHeld[i]).itemSprite;
                        QAbuttons[i].amountText.text = numberOfItems[i].ToString();


                    }
                }
                catch (System.NullReferenceException)
                {

                }
                catch (MissingReferenceException)
                {

                }
            }
        }
        // Outside building mode the selected quick-access slot is deselected after every redraw;
        // missing singletons are ignored.
        try
        {
            if (!BuildingModeScript.instance.buildingMode)
            {
                try
                {
                    QuickAccessInv.instance.selectedSlot.thisSelected = false;
                }
                catch { }
            }
        }
        catch { }
    }

    /// <summary>
    /// An index within QAbuttons means a quick-access slot changed: the bar and the open menu are
    /// cleared, the lists packed, and the building bar or the quick-access bar redrawn. Any other
    /// index only clears the menu and packs. Both paths end by redrawing the menu if it is open.
    /// </summary>
    public void VaciarSlots(int indice)
    {
        if (indice >= 0 && indice < QAbuttons.Count)
        {
            VaciarSlotsQA();

            if (GameMenu.instance.windows[0].gameObject.activeInHierarchy)
            {
                VaciarSlotsMenu();
            }

            SortItems();

            if (BuildingModeScript.instance.buildingMode)
            {
                ShowItemsBuilding();
            }
            else
            {
                ShowItemsInQA();
            }
        }
        else
        {
            VaciarSlotsMenu();
            SortItems();
        }

        if (GameMenu.instance.windows[0].gameObject.activeInHierarchy)
        {
            ShowItemsInMenu();
        }
    }

    /// <summary>
    /// Repeats passes that move each item into a blank just before it, until a pass moves no item;
    /// for example ["a","","b"] becomes ["a","b",""]. Trailing blanks are then trimmed, but the
    /// list is never cut below eight entries, one per quick-access button.
    /// </summary>
    public void SortItems()
    {
        bool itemAfterSpace = true;

        while (itemAfterSpace)
        {
            itemAfterSpace = false;
            for (int i = 0; i < itemsHeld.Count - 1; i++)
            {
                if (itemsHeld[i] == "")
                {
                    itemsHeld[i] = itemsHeld[i + 1];
                    itemsHeld[i + 1] = "";

                    numberOfItems[i] = numberOfItems[i + 1];
                    numberOfItems[i + 1] = 0;
                    if (itemsHeld[i] != "") itemAfterSpace = true;
                }
            }
        }

        // Requires at least one entry, since the last element is read before the length check.
        while (itemsHeld[itemsHeld.Count - 1] == "")
        {
            if (itemsHeld.Count <= 8) break;
            if (itemsHeld[itemsHeld.Count - 1] == "")
            {

                itemsHeld.RemoveAt(itemsHeld.Count - 1);
                numberOfItems.RemoveAt(numberOfItems.Count - 1);
            }
        }
    }

    /// <summary>
    /// Removes the icon child from each of the first eight buttons, detaching it first so
    /// childCount drops to zero at once, because Destroy only takes effect at the end of the frame;
    /// otherwise a redraw in the same frame would see the old child and skip drawing. Buttons past
    /// eight, created by ShowItemsBuilding, are destroyed and dropped from the list.
    /// </summary>
    public void VaciarSlotsQA()
    {
        for (int i = 0; i < 8; i++)
        {
            if (QAbuttons[i].transform.childCount > 0)
            {
                GameObject gameObjectToDestroy = QAbuttons[i].transform.GetChild(0).gameObject;
                gameObjectToDestroy.transform.SetParent(null);
                Destroy(gameObjectToDestroy);
            }
        }

        if (QAbuttons.Count > 8)
        {
            for (int i = 8; i < QAbuttons.Count; i++)
            {
                Destroy(QAbuttons[i].gameObject);
            }
            QAbuttons.RemoveRange(8, QAbuttons.Count - 8);
        }

    }

    /// <summary>
    /// Destroys every menu button, always taking index 0 as the list shrinks, and resets
    /// nextButtonValue so the next menu build numbers from 8.
    /// </summary>
    void VaciarSlotsMenu()
    {
        int size = GameMenu.instance.itemButtons.Count;
        for (int i = 0; i < size; i++)
        {
            Destroy(GameMenu.instance.itemButtons[0].gameObject);
            nextButtonValue = 8;
            GameMenu.instance.itemButtons.RemoveAt(0);

        }
    }

    /// <summary>
    /// Linear search of the catalogue by itemName; returns null for an unknown name or "", and
    /// several callers rely on catching the resulting NullReferenceException.
    /// </summary>
    public Item GetItemDetails(string itemToWrap)
    {
        for (int i = 0; i < referenceItems.Count; i++)
        {
            if (referenceItems[i].itemName == itemToWrap)
            {
                return referenceItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// An existing name only gets its count raised and the bars refreshed. A new name is appended,
    /// moved forward into the first blank by SortItems, and the bars are then cleared and redrawn,
    /// in the building layout when building mode is on. For example, with only index 0 filled in
    /// eight entries, a new item ends up at index 1 and the list is trimmed back to eight.
    /// </summary>
    public void AddItem(string item, int amount)
    {
        for (int i = 0; i < itemsHeld.Count; i++)
        {
            if (itemsHeld[i] == item)
            {
                numberOfItems[i] += amount;
                ShowItemsInQA();
                ShowItemsInMenu();
                return;
            }
        }
        itemsHeld.Add(item);
        numberOfItems.Add(amount);
        SortItems();
        ShowItemsInQA();
        ShowItemsInMenu();

        try
        {
            if (!BuildingModeScript.instance.buildingMode)
            {
                VaciarSlotsQA();

                ShowItemsInQA();
                ShowItemsInMenu();
            }
            else
            {
                BuildingModeScript.instance.DeleteBuildingSlots();
                VaciarSlotsQA();
                ShowItemsBuilding();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Lowers the count of the first entry with this name, possibly to zero or below; Update
    /// removes such an entry on a later frame. An unknown name changes nothing.
    /// </summary>
    public void DeleteItem(string item, int amount)
    {
        for (int i = 0; i < itemsHeld.Count; i++)
        {
            if (itemsHeld[i] == item)
            {
                numberOfItems[i] -= amount;
                SortItems();
                ShowItemsInQA();
                if (GameMenu.instance.windows[0].gameObject.activeInHierarchy)
                {
                    ShowItemsInMenu();
                }
                return;
            }
        }
    }

    /// <summary>
    /// Compares inventory names with item.name rather than itemName; returns false when no entry
    /// matches.
    /// </summary>
    public bool ContainsItems(Item item)
    {
        for (int i = 0; i < itemsHeld.Count; i++)
        {
            if (itemsHeld[i] == item.name)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the count of the first matching entry, or 0 when absent.
    /// </summary>
    public int ItemCount(Item item)
    {
        for (int i = 0; i < itemsHeld.Count; i++)
        {
            if (itemsHeld[i] == item.name)
            {
                return numberOfItems[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// Blanks every non-tool entry in place without packing, so the blanks stay until a later
    /// SortItems; empty or unknown names cause an exception that skips the entry.
    /// </summary>
    public void DeleteItems()
    {
        for (int i = 0; i < itemsHeld.Count; i++)
        {
            try
            {
                if (!GetItemDetails(itemsHeld[i]).isTool)
                {

                    itemsHeld[i] = "";
                    numberOfItems[i] = 0;
                }
            }
            catch (System.NullReferenceException)
            {

            }
        }
        
        ShowItemsInQA();
    }

    /// <summary>
    /// Draws only construction items: the first eight into the existing quick-access buttons and
    /// the rest into new buttons under "QA Grid" that are appended to QAbuttons. Each buttonValue
    /// is set to the item's inventory index, so a slot maps back to its entry even when
    /// construction items are spread out. The first eight buttons are expected to have no icon
    /// child, so callers clear them first. With ten construction items, slots 0 to 7 are reused and
    /// two new buttons get keyAction 9 and 10.
    /// </summary>
    public void ShowItemsBuilding()
    {
        int buildingSlots = 0;
        int indiceMenu = 9;

        for (int i = 0; i < itemsHeld.Count; i++)
        {
            if (itemsHeld[i] != "" && GetItemDetails(itemsHeld[i]).isConstruccion)
            {
                if (buildingSlots < 8)
                {
                    Image newImage = Instantiate(itemButton.GetComponentsInChildren<Image>()[1], QAbuttons[buildingSlots].transform);
                    QAbuttons[buildingSlots].buttonImage = newImage;
                    QAbuttons[buildingSlots].amountText = newImage.GetComponentInChildren<Text>();
                    QAbuttons[buildingSlots].buttonImage.sprite = GetItemDetails(itemsHeld[i]).itemSprite;
                    QAbuttons[buildingSlots].amountText.text = numberOfItems[i].ToString();
                    QAbuttons[buildingSlots].buttonValue = i;

                    buildingSlots++;
                }
                else
                {
                    GameObject newButton = Instantiate(buildButton);
                    Image newImage = Instantiate(itemButton.GetComponentsInChildren<Image>()[1], newButton.transform);
                    newButton.transform.SetParent(GameObject.Find("QA Grid").transform);
                    newButton.GetComponent<ItemButton>().buttonImage = newImage;
                    newButton.GetComponent<ItemButton>().amountText = newImage.GetComponentInChildren<Text>();
                    newButton.GetComponent<ItemButton>().buttonImage.sprite = GetItemDetails(itemsHeld[i]).itemSprite;
                    newButton.GetComponent<ItemButton>().amountText.text = numberOfItems[i].ToString();
                    newButton.GetComponent<Slot>().keyAction = indiceMenu;
                    newButton.GetComponent<ItemButton>().buttonValue = i;
                    indiceMenu++;
                    newButton.transform.localScale = new Vector3Int(1, 1, 1);
                    nextButtonValue++;

                    QAbuttons.Add(newButton.GetComponent<ItemButton>());
                }
            }
        }
    }
}
