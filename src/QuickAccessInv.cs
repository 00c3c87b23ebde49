/*
 * Manages the quick-access selection and, in building mode, the placement of construction pieces
 * on tilemaps. SelectItem shows the chosen item's name for three seconds. It then either hands a
 * boat, tool or consumable prefab to PlayerController or spawns a mouse-following preview of a
 * construction piece. Update moves that preview, tints it red or green from BuildingModeScript's
 * location lists and, on a left click, calls SetTile. SetTile checks the floor, wall and roof
 * tilemaps before BuildingModeScript places the piece and GameManager removes one unit.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class QuickAccessInv : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to run Start; later instances leave it unchanged.
    /// </summary>
    public static QuickAccessInv instance;

    [HideInInspector]
    public Item activeItem;

    public Text itemNameLabel;

    public ScrollRect scrollRect;
    public Scrollbar scrollbar;

    public Image EquippedObjectSprite;
    public Slot selectedSlot;

    /// <summary>
    /// Set when SelectItem spawns a construction preview; cleared when Delete or a left click ends
    /// placement.
    /// </summary>
    public bool isBuild;

    public Vector3 worldPos;

    private Tilemap tilemap;
    private Tilemap floorTilemap;
    private Tilemap wallTilemap;
    private Tilemap roofTilemap;
    /// <summary>
    /// The Exterior tilemap cell under the mouse, refreshed each building-mode frame while a
    /// preview exists and compared with the red and green lists.
    /// </summary>
    Vector3 tilePos;

    /// <summary>
    /// False until UpdateBuiltRegs has rebuilt the red and green lists for the current selection;
    /// SelectItem and SetTile reset it to force a rebuild.
    /// </summary>
    public bool isChecked;

    /// <summary>
    /// The construction preview, shared statically; SelectItem destroys any existing one before
    /// switching items.
    /// </summary>
    public static GameObject buildObject;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        EquippedObjectSprite.enabled = false;
        scrollRect.GetComponent<ScrollRect>().enabled = false;
        scrollbar.enabled = false;
        scrollbar.gameObject.SetActive(false);

        // A missing object makes Find return null and the lookup throw, and the catch leaves every
        // later tilemap unassigned. For example, with no Exterior object, all four tilemaps stay
        // null.
        try
        {
            tilemap = GameObject.Find("Exterior").GetComponent<Tilemap>();
            floorTilemap = GameObject.Find("Floor").GetComponent<Tilemap>();
            wallTilemap = GameObject.Find("Wall").GetComponent<Tilemap>();
            roofTilemap = GameObject.Find("Roof").GetComponent<Tilemap>();
        }
        catch { }
    }

    public void SelectItem(Item newItem)
    {
        // Makes the next building-mode Update rebuild the red and green lists for this item.
        isChecked = false;

        if (buildObject != null)
        {
            Destroy(buildObject);
        }

        activeItem = newItem;

        itemNameLabel.gameObject.SetActive(true);
        itemNameLabel.text = newItem.name;

        // The previous item's countdown is stopped, so it does not hide this name early.
        StopAllCoroutines();
        StartCoroutine(Disappear());

        // The first matching flag wins, in the order boat, tool, consumable, construction. Each of
        // the first three hands its item to PlayerController and clears the other two equipment
        // slots with null.
        if (activeItem.isBoat)
        {
            EquippedObjectSprite.enabled = true;
            EquippedObjectSprite.sprite = activeItem.itemSprite;

            PlayerController.instance.EquipBoat(activeItem.prefabInScene);
            PlayerController.instance.EquipConsumible(null);
            PlayerController.instance.ChangeTool(null);
        }
        else
         if (activeItem.isTool)
        {
            EquippedObjectSprite.enabled = true;
            EquippedObjectSprite.sprite = activeItem.itemSprite;
            PlayerController.instance.ChangeTool(activeItem.prefabInScene);
            PlayerController.instance.EquipConsumible(null);
            PlayerController.instance.EquipBoat(null);

        }
        else
         if (activeItem.isConsumible)
        {
            EquippedObjectSprite.enabled = true;
            EquippedObjectSprite.sprite = activeItem.itemSprite;
            PlayerController.instance.EquipConsumible(newItem);
            PlayerController.instance.EquipBoat(null);
            PlayerController.instance.ChangeTool(null);

        }
        else
         if (activeItem.isConstruccion)
        {
            // A construction piece gets a preview only while building mode is on, and nothing on
            // PlayerController changes in this branch.
            if (BuildingModeScript.instance.buildingMode)
            {
                // Placed at the mouse's screen position, as Update keeps doing each frame, because
                // the preview is a UI Image.
                buildObject = Instantiate(newItem.prefabInScene, Input.mousePosition, Quaternion.identity, transform.root);
                isBuild = true;
            }

        }
        else
        {
            EquippedObjectSprite.enabled = false;
            PlayerController.instance.EquipBoat(null);
            PlayerController.instance.EquipConsumible(null);
            PlayerController.instance.ChangeTool(null);
        }

        // When InputManager.YButton() is true during selection, one unit of the newly selected
        // item is removed from GameManager.
        if (InputManager.YButton())
        {
            GameManager.instance.DeleteItem(newItem.itemName, 1);
        }

    }

    IEnumerator Disappear()
    {
        // Hides the name label three seconds after the latest selection, since SelectItem stops
        // any earlier countdown.
        yield return new WaitForSeconds(3f);
        itemNameLabel.gameObject.SetActive(false);
    }

    public void Update()
    {
        // Placement runs only while building mode is on and SelectItem has spawned a construction
        // preview.
        if (BuildingModeScript.instance.buildingMode && isBuild)
        {
            if (buildObject != null)
            {
                buildObject.transform.position = Input.mousePosition;
                // The mouse position is converted to world space with z zeroed, then to an
                // Exterior cell. SetTile later tests worldPos itself against the floor, wall and
                // roof tilemaps.
                worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                worldPos.z = 0;
                tilePos = tilemap.WorldToCell(worldPos);
            }

            if (!isChecked)
            {
                UpdateBuiltRegs();
            }

            if (buildObject != null)
            {
                // Red is applied first and green second, so a cell in both lists shows green. A
                // cell in neither list keeps its previous colour.
                foreach (Vector3Int pos in BuildingModeScript.instance.RedLocations)
                {
                    if (tilemap.WorldToCell(pos) == tilePos)
                    {
                        buildObject.GetComponent<Image>().color = new Color32(255, 25, 25, 255);
                    }

                }

                foreach (Vector3Int pos in BuildingModeScript.instance.GreenLocations)
                {
                    if (tilemap.WorldToCell(pos) == tilePos)
                    {
                        buildObject.GetComponent<Image>().color = new Color32(25, 255, 25, 255);
                    }

                }

                // Delete cancels placement and removes the preview.
                if (Input.GetKeyDown(KeyCode.Delete))
                {
                    isBuild = false;
                    Destroy(buildObject.gameObject);
                }

                // Destroy only takes effect at the end of the frame, so the preview's colour can
                // still be read after the call. Only a green preview leads to SetTile, and
                // placement ends either way.
                if (Input.GetMouseButtonDown(0))
                {
                    Destroy(buildObject.gameObject);
                    if (buildObject.GetComponent<Image>().color == new Color32(25, 255, 25, 255))
                    {
                        SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y, (int)tilePos.z));
                        isBuild = false;
                        PressButton();
                    }
                    isBuild = false;
                }
            }

        }
    }

    /// <summary>
    /// Presses the selected slot's ItemButton again and clears its thisSelected flag, so
    /// Slot.Update re-selects that slot on the next frame while the shared selection still matches.
    /// </summary>
    public void PressButton()
    {
        selectedSlot.GetComponent<ItemButton>().Press();
        selectedSlot.thisSelected = false;
    }

    /// <summary>
    /// Chooses a rule from the BuildObject flags on the active prefab, in the order floor, wall,
    /// roof, door. Each rule tests occupancy at worldPos with VerifyIf, and each successful
    /// placement also removes one unit from the inventory.
    /// </summary>
    private void SetTile(Vector3Int tilePos)
    {
        if (activeItem.prefabInScene.GetComponent<BuildObject>().isFloor)
        {
            // A floor goes only where the cell has no floor tile; otherwise the preview turns red.
            if (!VerifyIf(floorTilemap, worldPos))
            {

                BuildingModeScript.instance.AddFloorOrRoofOrDoors(worldPos, "floor", activeItem.itemName, true);
                GameManager.instance.DeleteItem(activeItem.itemName, 1);

            }
            else
            {
                buildObject.GetComponent<Image>().color = new Color32(255, 25, 25, 255);
            }

        }
        else
        if (activeItem.prefabInScene.GetComponent<BuildObject>().isWall)
        {
            // A wall needs a floor tile and no wall tile in that cell. Without a floor nothing
            // happens, and the preview is not recoloured.
            if (VerifyIf(floorTilemap, worldPos))
            {
                if (!VerifyIf(wallTilemap, worldPos))
                {

                    BuildingModeScript.instance.AddWall(worldPos, activeItem.itemName, true);
                    GameManager.instance.DeleteItem(activeItem.itemName, 1);

                }
                else
                {
                    buildObject.GetComponent<Image>().color = new Color32(255, 25, 25, 255);
                }
            }
            
        }
        else
        if (activeItem.prefabInScene.GetComponent<BuildObject>().isRoof)
        {
            // Roof neighbours in world units: the target itself, two below, left, right, above and
            // one below.
            List<Vector3> posiciones = new List<Vector3>();
            posiciones.Add(worldPos);
            posiciones.Add(new Vector3(worldPos.x, worldPos.y - 2f, worldPos.z));
            posiciones.Add(new Vector3(worldPos.x - 1f, worldPos.y, worldPos.z));
            posiciones.Add(new Vector3(worldPos.x + 1f, worldPos.y, worldPos.z));
            posiciones.Add(new Vector3(worldPos.x, worldPos.y + 1f, worldPos.z));
            posiciones.Add(new Vector3(worldPos.x, worldPos.y - 1f, worldPos.z));

            for (int i = 0; i < posiciones.Count; i++)
            {
                // A roof is placed when the target has no roof and some candidate holds a wall, or
                // when some candidate already holds a roof. For example, a wall one unit to the
                // left of an empty roof cell allows placement. The break stops after one
                // placement, so only one unit is removed.
                if (!VerifyIf(roofTilemap, worldPos) && VerifyIf(wallTilemap, posiciones[i]))
                {
                    BuildingModeScript.instance.AddFloorOrRoofOrDoors(worldPos, "roof", activeItem.itemName, true);
                    GameManager.instance.DeleteItem(activeItem.itemName, 1);

                    break;
                }
                else
                if (VerifyIf(roofTilemap, posiciones[i]) && !VerifyIf(roofTilemap, worldPos))
                {
                    BuildingModeScript.instance.AddFloorOrRoofOrDoors(worldPos, "roof", activeItem.itemName, true);
                    GameManager.instance.DeleteItem(activeItem.itemName, 1);

                    break;
                }

            }

        }
        else
        if (activeItem.prefabInScene.GetComponent<BuildObject>().isDoor)
        {

            // A door needs a wall tile at the target cell.
            if (VerifyIf(wallTilemap, worldPos))
            {
                BuildingModeScript.instance.AddFloorOrRoofOrDoors(worldPos, "door", activeItem.itemName, true);
                GameManager.instance.DeleteItem(activeItem.itemName, 1);
            }

        }

        // Makes Update rebuild the red and green lists after every placement attempt.
        isChecked = false;
    }

    /// <summary>
    /// Reports whether the tilemap has a tile in the cell containing globalPos. GetTile returns
    /// null for an empty cell, so reading name throws and the catch returns false; a null tilemap
    /// also gives false.
    /// </summary>
    public bool VerifyIf(Tilemap tileM, Vector3 globalPos)
    {
        Vector3 pos = tileM.WorldToCell(globalPos);

        try
        {
            string name = tileM.GetTile(new Vector3Int((int)pos.x, (int)pos.y, (int)pos.z)).name;

            return true;
        }
        catch
        {
            return false;
        }

    }

    /// <summary>
    /// Rebuilds the blocked cells for the active piece. All cells in the floor, wall and roof lists
    /// first move from red to green. The lists matching the piece's flags then move back to red,
    /// and BuildingModeScript repaints. When no item is active or the prefab lacks a BuildObject,
    /// the catch skips the repaint, but isChecked is still set.
    /// </summary>
    public void UpdateBuiltRegs()
    {
        ClearRedTilesIn(BuildingModeScript.instance.floorLocations);
        ClearRedTilesIn(BuildingModeScript.instance.wallLocations);
        ClearRedTilesIn(BuildingModeScript.instance.roofLocations);

        if (activeItem != null)
        {
            try
            {
                if (activeItem.prefabInScene.GetComponent<BuildObject>().isFloor)
                {
                    AddRedTilesOf(BuildingModeScript.instance.floorLocations);
                }

                if (activeItem.prefabInScene.GetComponent<BuildObject>().isWall)
                {
                    AddRedTilesOf(BuildingModeScript.instance.wallLocations);
                }

                if (activeItem.prefabInScene.GetComponent<BuildObject>().isRoof)
                {
                    AddRedTilesOf(BuildingModeScript.instance.roofLocations);
                }

                BuildingModeScript.instance.PaintTilesGR();
            }
            catch { }

        }

        isChecked = true;
    }

    /// <summary>
    /// Moves each location's cell, with z forced to 0, from RedLocations to GreenLocations; cells
    /// not already red are skipped.
    /// </summary>
    private void ClearRedTilesIn(List<Vector3Int> locations)
    {
        foreach (Vector3Int position in locations)
        {
            if (BuildingModeScript.instance.RedLocations.Contains(new Vector3Int(position.x, position.y, 0)))
            {
                BuildingModeScript.instance.RedLocations.Remove(new Vector3Int(position.x, position.y, 0));
                BuildingModeScript.instance.GreenLocations.Add(new Vector3Int(position.x, position.y, 0));
            }
        }

    }

    /// <summary>
    /// The reverse move: a cell not yet in RedLocations is added there and removed from
    /// GreenLocations, and the Contains check stops this method from adding a cell to RedLocations
    /// twice.
    /// </summary>
    private void AddRedTilesOf(List<Vector3Int> locations)
    {
        foreach (Vector3Int position in locations)
        {
            if (!BuildingModeScript.instance.RedLocations.Contains(new Vector3Int(position.x, position.y, 0)))
            {
                BuildingModeScript.instance.RedLocations.Add(new Vector3Int(position.x, position.y, 0));
                BuildingModeScript.instance.GreenLocations.Remove(new Vector3Int(position.x, position.y, 0));
            }
        }

    }
}
