/*
 * Runs a tile-based building mode. Pressing M toggles it while GameManager's darkness is off; this
 * swaps the quick-access bar to building items, detaches the camera from the player, and draws a
 * green and red overlay of buildable cells around the player. AddWall and AddFloorOrRoofOrDoors
 * write tiles to the floor, wall, roof and door tilemaps and record floored world positions in the
 * location lists. They can also add an atom to the shared structures list in BuildingsStatus,
 * where atoms within distance 1 are grouped and each group's RE total is drawn as a canvas label.
 * Right-click deletion returns the tile as an item, clears linked tiles, removes the atom,
 * regroups the active scene's structures and rebuilds the overlay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using Cinemachine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using NaughtyAttributes;

public class BuildingModeScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start only when still null, so the first instance to run Start keeps the
    /// reference.
    /// </summary>
    public static BuildingModeScript instance;

    public GameObject QuickAccessInventory;
    public GameObject BuildingInventory;
    /// <summary>
    /// Holds the overlay tilemap object made by CreategreenReg; it is replaced whenever the overlay
    /// is rebuilt, and the old one is destroyed by looking it up by the name greenReg.
    /// </summary>
    public GameObject greenReg;

    public AudioSource placeObject;
    public AudioSource removeObject;
    public AudioSource ioBuildingMode;

    /// <summary>
    /// Captured once in Start with FindObjectsOfType, so tilemaps created later, including the
    /// greenReg overlay, are not scanned by CreategreenReg.
    /// </summary>
    private Tilemap[] tilemaps;
    private GameObject grid;

    /// <summary>
    /// Filled by CreategreenReg from tilemaps whose BuildableZone has notBuildableZone set; this
    /// list and GreenLocations are cleared on exit and on every ResetGR, then refilled.
    /// </summary>
    [BoxGroup("Locaciones Rojas")]
    public List<Vector3Int> RedLocations;
    [BoxGroup("Locaciones Verdes")]
    public List<Vector3Int> GreenLocations;

    /// <summary>
    /// Positions here are floored world coordinates, not tilemap cells; for walls the stored entry
    /// is the bottom tile's position, the one AddWall received.
    /// </summary>
    [BoxGroup("Locaciones")]
    public List<Vector3Int> floorLocations;
    [BoxGroup("Locaciones")]
    public List<Vector3Int> wallLocations;
    [BoxGroup("Locaciones")]
    public List<Vector3Int> roofLocations;
    /// <summary>
    /// Shared by the "door" and "doors" types, with one entry per placement taken from the
    /// placement position.
    /// </summary>
    [BoxGroup("Locaciones")]
    public List<Vector3Int> doorLocation;

    public TileBase b_red;
    public TileBase b_green;

    [HideInInspector]
    public Tilemap floorTilemap, wallTilemap, wallBorderTilemap, wallViewTilemap, roofTilemap, doorsTilemap;

    [HideInInspector]
    public bool buildingMode = false;

    /// <summary>
    /// Every atom passed to AddAtom, in insertion order; grouping into structures is kept in
    /// BuildingsStatus, not in this list.
    /// </summary>
    public List<AtomStructure> atoms;

    /// <summary>
    /// RE total labels, one per structure in the scene; textValid holds a second, empty label per
    /// structure, created in the same loop, so both lists have equal counts and ShowREEstructures
    /// can destroy them by a shared index.
    /// </summary>
    private List<GameObject> RETextEstructures;
    private List<GameObject> textValid;

    /// <summary>
    /// RE requirement label shown while building mode is on; destroyed when it is turned off.
    /// </summary>
    private GameObject puntosREDeLaZona;

    void Start()
    {
        if(instance == null)
        {
            instance = this;
        }

        RETextEstructures = new List<GameObject>();
        textValid = new List<GameObject>();

        tilemaps = FindObjectsOfType<Tilemap>();
        grid = GameObject.Find("Grid");
        // If any named object is missing, Find returns null and GetComponent throws; the empty
        // catch then leaves that tilemap and every later one in this block unassigned.
        try
        {
            floorTilemap = GameObject.Find("Floor").GetComponent<Tilemap>();
            wallTilemap = GameObject.Find("Wall").GetComponent<Tilemap>();
            wallBorderTilemap = GameObject.Find("Wall Border").GetComponent<Tilemap>();
            roofTilemap = GameObject.Find("Roof").GetComponent<Tilemap>();
            doorsTilemap = GameObject.Find("Doors").GetComponent<Tilemap>();
            wallViewTilemap = GameObject.Find("Wall View").GetComponent<Tilemap>();
        }
        catch
        {

        }

        // The floor, wall and roof location lists are emptied here, so any values serialized for
        // them are discarded; RedLocations, GreenLocations and doorLocation keep theirs.
        atoms = new List<AtomStructure>();
        floorLocations = new List<Vector3Int>();
        wallLocations = new List<Vector3Int>();
        roofLocations = new List<Vector3Int>();
    }

    void Update()
    {
      if(enabled && !GameManager.instance.darkness)
      {
          // M flips the mode in either direction, while right-click deletion only works while the
          // mode is on; both are ignored while GameManager reports darkness.
          if (Input.GetKeyDown(KeyCode.M))
          {
              BuildingMode();
          }

          if (buildingMode && Input.GetMouseButtonDown(1))
          {
              DeleteTile();
          }
      }
    }

    public void BuildingMode()
    {
        // The code after the exit block runs in both directions, so the scrollbar, scroll rect and
        // PlayerController state always follow the new value of buildingMode.
        buildingMode = !buildingMode;

        if (buildingMode == false)
        {
            GameObject.Find("Grid").GetComponent<Grid>().cellGap.Set(-0.1f, 0, 0);
            Destroy(puntosREDeLaZona);
            QuickAccessInv.instance.scrollbar.value = 0;
            DeleteBuildingSlots();
            Destroy(GameObject.Find("greenReg"));
            RedLocations.Clear();
            GreenLocations.Clear();
            QuickAccessInv.instance.isBuild = false;

            // buildObject may be missing or already destroyed; reading its gameObject then throws
            // and the empty catch skips the Destroy.
            try
            {
              if (QuickAccessInv.buildObject.gameObject != null)
              {
                  Destroy(QuickAccessInv.buildObject.gameObject);
              }
            }
            catch
            {

            }

            DeleteText();

            DisableCustomCameraAndPlayerUnfreeze();

            GameManager.instance.VaciarSlotsQA();
            GameManager.instance.ShowItemsInQA();

            // Building slots from index 8 up were removed by DeleteBuildingSlots, so numbering
            // restarts at 8 and the remaining buttons are renumbered 0 to Count-1.
            GameManager.instance.nextButtonValue = 8;
            for(int i = 0; i < GameManager.instance.QAbuttons.Count; i++)
              GameManager.instance.QAbuttons[i].buttonValue = i;

            ioBuildingMode.Play();
        }

        QuickAccessInv.instance.scrollbar.enabled = buildingMode;
        QuickAccessInv.instance.scrollbar.gameObject.SetActive(buildingMode);

        // The player script is off while building, so movement input is ignored;
        // EnableCustomCameraAndPlayerFreeze also zeroes the velocity so the body does not keep
        // sliding.
        PlayerController.instance.gameObject.GetComponent<PlayerController>().enabled = !buildingMode;
        QuickAccessInv.instance.scrollRect.GetComponent<ScrollRect>().enabled = buildingMode;

        if (buildingMode == true)
        {
            ioBuildingMode.Play();
            // The text is written onto the shared prefab before Instantiate so the clone copies
            // it; the label sits 10 px right of screen center and 60 px below the top edge.
            GameManager.instance.textPrefab.GetComponent<Text>().text = "RE necesario: " + GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().puntosRE;
            puntosREDeLaZona = Instantiate(GameManager.instance.textPrefab, new Vector3(Screen.width/2+10, Screen.height-60, 0), Quaternion.identity, GameObject.FindGameObjectWithTag("canvas").GetComponent<Transform>());
            EnableCustomCameraAndPlayerFreeze();

            GameManager.instance.VaciarSlotsQA();
            GameManager.instance.ShowItemsBuilding();

            // CreategreenReg must run before PaintTilesGR, because painting reads the freshly
            // filled location lists and the new greenReg tilemap.
            CreategreenReg();
            PaintTilesGR();
            // With a slot already selected, Slot.selected is reset and the method returns before
            // isBuild is set, leaving isBuild unchanged for this entry.
            if (QuickAccessInv.instance.selectedSlot != null)
            {
                Slot.selected = -1;
                return;
            }

            QuickAccessInv.instance.isBuild = true;
        }
    }

    /// <summary>
    /// Keeps the first 8 quick-access buttons and destroys the rest; with 12 buttons, indices 8 to
    /// 11 are destroyed and RemoveRange(8, 4) drops them from the list.
    /// </summary>
    public void DeleteBuildingSlots()
    {
        for(int i = 8; i < GameManager.instance.QAbuttons.Count; i++)
        {
            Destroy(GameManager.instance.QAbuttons[i].gameObject);
        }

        GameManager.instance.QAbuttons.RemoveRange(8, GameManager.instance.QAbuttons.Count-8);
    }

    private void EnableCustomCameraAndPlayerFreeze()
    {
        // Stops the walk animation and the body's velocity, sets the camera's moveSpeed to 30, and
        // points the Cinemachine follow target at the camera object itself, so the view stops
        // tracking the player.
        PlayerController.instance.animator.SetBool("movement", false);
        CameraScritp.instance.moveSpeed = 30f;
        CameraScritp.instance.virtual_Camera.Follow = CameraScritp.instance.transform;
        PlayerController.instance.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }

    private void DisableCustomCameraAndPlayerUnfreeze()
    {
        // Undoes EnableCustomCameraAndPlayerFreeze: moveSpeed back to 0, follow target back to the
        // player, and the player script enabled to match this component.
        CameraScritp.instance.moveSpeed = 0;
        PlayerController.instance.gameObject.GetComponent<PlayerController>().enabled = this.enabled;
        CameraScritp.instance.virtual_Camera.Follow = PlayerController.instance.transform;
    }

    private void CreategreenReg()
    {
        // Builds a fresh overlay tilemap under Grid, placed first among its siblings and drawn on
        // the Looper sorting layer at order 9999, then samples a block of positions around the
        // player.
        greenReg = new GameObject("greenReg");
        greenReg.AddComponent<Tilemap>();
        greenReg.AddComponent<TilemapRenderer>();
        greenReg.transform.SetParent(grid.transform);
        greenReg.transform.SetAsFirstSibling();
        greenReg.GetComponent<TilemapRenderer>().sortingLayerName = "Looper";
        greenReg.GetComponent<TilemapRenderer>().sortingOrder = 9999;

        List<Vector3Int> cells = new List<Vector3Int>();
        // x runs from the truncated player x minus 25 up to below x plus 25, and y likewise by 20.
        // With the player at (10.5, 3.2), x runs -15 to 35 (51 columns) and y runs -17 to 23 (41
        // rows), 2091 samples in all.
        for (int i = (int)PlayerController.instance.transform.position.x - 25; i < PlayerController.instance.transform.position.x + 25; i++)
        {
            for (int j = (int)PlayerController.instance.transform.position.y - 20; j < PlayerController.instance.transform.position.y + 20; j++)
            {
                cells.Add(new Vector3Int(i, j, 0));
            }
        }

        // A sample is added to GreenLocations once for each buildableZone tilemap that has a tile
        // at it, so overlapping zones can add the same position twice; an exception while checking
        // one tilemap skips only that tilemap.
        for (int i = 0; i < tilemaps.Length; i++)
        {
            try
            {
                if (tilemaps[i].GetComponent<BuildableZone>().buildableZone == true)
                {
                    foreach (Vector3Int pos in cells)
                    {
                        // Each sample is treated as a world point, mapped to its cell and back to
                        // that cell's world origin, then stored truncated to integers.
                        Vector3Int tilePosition = tilemaps[i].WorldToCell(pos);
                        Vector3 vec = tilemaps[i].CellToWorld(tilePosition);
                        if (tilemaps[i].HasTile(tilePosition))
                        {
                            GreenLocations.Add(new Vector3Int((int)vec.x, (int)vec.y, (int)vec.z));
                        }
                    }
                }
            }
            catch
            {

            }
        }

        for (int i = 0; i < tilemaps.Length; i++)
        {
            try
            {
                // Same scan as above for tilemaps marked notBuildableZone, filling RedLocations
                // instead.
                if (tilemaps[i].GetComponent<BuildableZone>().notBuildableZone == true)
                {
                    foreach (Vector3Int pos in cells)
                    {
                        Vector3Int tilePosition = tilemaps[i].GetComponent<Tilemap>().WorldToCell(pos);
                        Vector3 vec = tilemaps[i].GetComponent<Tilemap>().CellToWorld(tilePosition);
                        if (tilemaps[i].GetComponent<Tilemap>().HasTile(tilePosition))
                        {
                            RedLocations.Add(new Vector3Int((int)vec.x, (int)vec.y, (int)vec.z));
                        }
                    }
                }
            }
            catch
            {

            }
        }
    }

    public void PaintTilesGR()
    {
        for (int i = 0; i < GreenLocations.Count; ++i)
        {
            for (int j = 0; j < RedLocations.Count; ++j)
            {
                try
                {
                    if (GreenLocations[i] == RedLocations[j])
                    {
                        GreenLocations.RemoveAt(i);
                    }
                }
                catch
                {

                }
            }
        }

        for (int i = 0; i < GreenLocations.Count; i++)
        {
            // Stored positions are passed to SetTile directly as cells of the greenReg tilemap.
            greenReg.GetComponent<Tilemap>().SetTile(new Vector3Int(GreenLocations[i].x, GreenLocations[i].y, GreenLocations[i].z), b_green);
        }

        // Red is painted after green on the same tilemap, so at any position in both lists the red
        // tile replaces the green one.
        for(int i = 0; i < RedLocations.Count; i++)
        {
            greenReg.GetComponent<Tilemap>().SetTile(new Vector3Int(RedLocations[i].x, RedLocations[i].y, RedLocations[i].z), b_red);
        }
    }

    /// <summary>
    /// Removes the topmost piece under the cursor, trying the tilemaps in the order roof, doors,
    /// wall border, wall view, wall, floor.
    /// </summary>
    private void DeleteTile()
    {
        List<Tilemap> tilemaps = new List<Tilemap>();
        tilemaps.Add(roofTilemap); tilemaps.Add(doorsTilemap); tilemaps.Add(wallBorderTilemap); tilemaps.Add(wallViewTilemap); tilemaps.Add(wallTilemap); tilemaps.Add(floorTilemap);

        Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        worldPos.z = 0f;
        Debug.Log(worldPos);

        // On an empty cell GetTile returns null, so reading name throws and the outer catch moves
        // on to the next tilemap; a hit ends the loop through the break after ResetGR, so one
        // right-click removes one piece.
        for(int i = 0; i < tilemaps.Count; i++)
        {
            Vector3 tilePos = tilemaps[i].WorldToCell(worldPos);
            try
            {
                string name = tilemaps[i].GetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y, (int)tilePos.z)).name;
                // The removed tile's asset name is returned as one inventory item and is also the
                // name DeleteRE uses to find the atom.
                GameManager.instance.AddItem(name, 1);

                tilemaps[i].SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y, (int)tilePos.z), null);

                if(tilemaps[i]==floorTilemap)
                {
                    // The location lists hold floored world coordinates, so removal must use the
                    // same floor of worldPos that was used when the piece was added.
                    floorLocations.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
                    DeleteRE(name, new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
                    removeObject.Play();
                }

                // A click on any of the three wall layers removes the whole three-tile wall
                // through DeleteWall.
                if(tilemaps[i]==wallBorderTilemap || tilemaps[i]==wallViewTilemap || tilemaps[i]==wallTilemap)
                {
                    DeleteWall(tilemaps[i], tilePos, worldPos, name);
                    removeObject.Play();
                }

                if(tilemaps[i]==roofTilemap)
                {
                    roofLocations.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
                    DeleteRE(name, new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
                    removeObject.Play();
                }

                // A door spans two stacked cells, so the cells above and below the clicked one are
                // both cleared, covering whichever half was clicked.
                if(tilemaps[i]==doorsTilemap)
                {
                    tilemaps[i].SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y+1, (int)tilePos.z), null);
                    tilemaps[i].SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y-1, (int)tilePos.z), null);
                    doorLocation.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
                    DeleteRE(name, new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
                    removeObject.Play();
                }

                // The break sits in both branches, so even a failing overlay rebuild still ends
                // the loop after the first removal.
                try
                {
                    ResetGR();
                    break;
                }
                catch
                {
                    break;
                }
            }
            catch(System.Exception)
            {

            }
        }
    }

    /// <summary>
    /// Variant with no DeleteRE, ResetGR or sound, and no break, so every layer with a tile at
    /// worldPos is cleared and each one returns an item.
    /// </summary>
    public void DeleteTile(Vector3 worldPos)
    {
        List<Tilemap> tilemaps = new List<Tilemap>();
        tilemaps.Add(roofTilemap); tilemaps.Add(doorsTilemap); tilemaps.Add(wallBorderTilemap); tilemaps.Add(wallViewTilemap); tilemaps.Add(wallTilemap); tilemaps.Add(floorTilemap);

        for(int i = 0; i < tilemaps.Count; i++)
        {
            Vector3 tilePos = tilemaps[i].WorldToCell(worldPos);
            try
            {
                string name = tilemaps[i].GetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y, (int)tilePos.z)).name;
                GameManager.instance.AddItem(name, 1);

                tilemaps[i].SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y, (int)tilePos.z), null);

                if(tilemaps[i]==floorTilemap)
                {
                    floorLocations.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
                }

                if(tilemaps[i]==wallBorderTilemap || tilemaps[i]==wallViewTilemap || tilemaps[i]==wallTilemap)
                {
                    DeleteWallNoRE(tilemaps[i], tilePos, worldPos, name);
                }

                if(tilemaps[i]==roofTilemap)
                {
                    roofLocations.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
                }

                if(tilemaps[i]==doorsTilemap)
                {
                    tilemaps[i].SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y+1, (int)tilePos.z), null);
                    tilemaps[i].SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y-1, (int)tilePos.z), null);
                    doorLocation.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
                }
            }
            catch(System.Exception)
            {

            }
        }
    }

    /// <summary>
    /// Rebuilds the overlay from scratch: the old greenReg is found by name and destroyed, the
    /// lists are cleared and refilled, and the quick-access regions are updated.
    /// </summary>
    public void ResetGR()
    {
        Destroy(GameObject.Find("greenReg"));
        RedLocations.Clear();
        GreenLocations.Clear();
        CreategreenReg();
        PaintTilesGR();
        QuickAccessInv.instance.UpdateBuiltRegs();
    }

    /// <summary>
    /// Walls span three stacked cells, with the wall at y, the view at y+1 and the border at y+2.
    /// DeleteTile already cleared the clicked layer, so this clears the other two and removes the
    /// bottom cell's entry. Clicking the border at floored world (3, 6) clears the view at y-1 and
    /// the wall at y-2, then removes (3, 4) from wallLocations and the structures.
    /// </summary>
    public void DeleteWall(Tilemap tilemap, Vector3 tilePos, Vector3 worldPos, string tileName)
    {
        if(tilemap==wallBorderTilemap)
        {
            tilePos = wallViewTilemap.WorldToCell(worldPos);
            wallViewTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y-1, (int)tilePos.z), null);
            tilePos = wallTilemap.WorldToCell(worldPos);
            wallTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y-2, (int)tilePos.z), null);
            wallLocations.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y)-2, (int)worldPos.z));
            DeleteRE(tileName, new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y)-2, (int)worldPos.z));
        }

        if(tilemap==wallViewTilemap)
        {
            tilePos = wallBorderTilemap.WorldToCell(worldPos);
            wallBorderTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y+1, (int)tilePos.z), null);
            tilePos = wallTilemap.WorldToCell(worldPos);
            wallTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y-1, (int)tilePos.z), null);
            wallLocations.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y)-1, (int)worldPos.z));
            DeleteRE(tileName, new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y)-1, (int)worldPos.z));
        }

        if(tilemap==wallTilemap)
        {
            tilePos = wallBorderTilemap.WorldToCell(worldPos);
            wallBorderTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y+2, (int)tilePos.z), null);
            tilePos = wallViewTilemap.WorldToCell(worldPos);
            wallViewTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y+1, (int)tilePos.z), null);
            wallLocations.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
            DeleteRE(tileName, new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
        }
    }


    /// <summary>
    /// Same tile clearing and wallLocations removal as DeleteWall, but with no DeleteRE call, so
    /// the structures keep the atom.
    /// </summary>
    public void DeleteWallNoRE(Tilemap tilemap, Vector3 tilePos, Vector3 worldPos, string tileName)
    {
        if(tilemap==wallBorderTilemap)
        {
            tilePos = wallViewTilemap.WorldToCell(worldPos);
            wallViewTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y-1, (int)tilePos.z), null);
            tilePos = wallTilemap.WorldToCell(worldPos);
            wallTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y-2, (int)tilePos.z), null);
            wallLocations.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y)-2, (int)worldPos.z));
        }

        if(tilemap==wallViewTilemap)
        {
            tilePos = wallBorderTilemap.WorldToCell(worldPos);
            wallBorderTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y+1, (int)tilePos.z), null);
            tilePos = wallTilemap.WorldToCell(worldPos);
            wallTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y-1, (int)tilePos.z), null);
            wallLocations.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y)-1, (int)worldPos.z));
        }

        if(tilemap==wallTilemap)
        {
            tilePos = wallBorderTilemap.WorldToCell(worldPos);
            wallBorderTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y+2, (int)tilePos.z), null);
            tilePos = wallViewTilemap.WorldToCell(worldPos);
            wallViewTilemap.SetTile(new Vector3Int((int)tilePos.x, (int)tilePos.y+1, (int)tilePos.z), null);
            wallLocations.Remove(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
        }
    }

    /// <summary>
    /// The atom is stored at the position the caller passes (the floored world position in both Add
    /// methods) and is grouped right away by UpdateStructures.
    /// </summary>
    public void AddAtom(string name, int RE, Vector3Int location, AtomStructure.TypeOfAtom type)
    {
        atoms.Add(new AtomStructure(name, RE, location, type));

        UpdateStructures(atoms[atoms.Count-1]);
    }

    /// <summary>
    /// Finds every structure in the active scene with at least one atom within distance 1 of the
    /// new atom. Distance is Euclidean on integer positions, so the same cell and the four side
    /// neighbours count, but diagonals (about 1.41 away) do not.
    /// </summary>
    private void UpdateStructures(AtomStructure atom)
    {
        bool nearAlreadyDetected = false;
        int i = 0;
        List<int> indexNear = new List<int>();
        // i counts every structure, other scenes' included, so indexNear holds ascending positions
        // in the full list; nearAlreadyDetected records each structure at most once.
        foreach(Estructura estructura in BuildingsStatus.instance.estructuras)
        {
            nearAlreadyDetected = false;
            if(estructura.IsInTheScene(SceneManager.GetActiveScene().name))
            {
              for(int k = 0; k < (estructura.atoms).Count; k++)
              {
                if(IsNear(atom.GetLocation(), estructura.atoms[k].GetLocation(), 1f) && !nearAlreadyDetected)
                {
                    indexNear.Add(i);
                    nearAlreadyDetected = true;
                }
              }

            }
            i++;
        }

        // With no neighbour, a new structure is made from the scene's puntosRE and name and holds
        // only this atom. Otherwise the atom joins the first match, the other matches are folded
        // into it and removed, so an atom touching two groups joins them.
        if(indexNear.Count < 1)
        {
            BuildingsStatus.instance.estructuras.Add(new Estructura(GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().puntosRE, SceneManager.GetActiveScene().name));
            BuildingsStatus.instance.estructuras[BuildingsStatus.instance.estructuras.Count-1].atoms.Add(atom);
        }
        else
        {
            BuildingsStatus.instance.estructuras[indexNear[0]].atoms.Add(atom);

            for(int n = 0; n < indexNear.Count-1; n++)
            {
                // Each pass copies the atoms of the structure at indexNear[n+1] into the one at
                // indexNear[0]; indexNear holds ascending indices, so the merge target is always
                // the earliest matching structure.
                BuildingsStatus.instance.estructuras = new List<Estructura>(MergeStructures(BuildingsStatus.instance.estructuras, indexNear[0], indexNear[n+1]));
            }

            for(int n = 0; n < indexNear.Count-1; n++)
            {
                // indexNear is ascending, so every earlier removal shifts later indices down by
                // one; subtracting n corrects for that. With matches at 2, 5 and 7, this
                // removes index 5, then index 6 (the old 7).
                BuildingsStatus.instance.estructuras.RemoveAt(indexNear[n+1]-n);
            }
        }

        ShowREEstructures();
    }

    /// <summary>
    /// Destroys the previous labels, then creates two per structure in the active scene: its RE
    /// total at the screen point of its center, and an empty label 2 world units above it.
    /// </summary>
    public void ShowREEstructures()
    {
      for(int i = 0; i < RETextEstructures.Count; i++)
      {
          Destroy(RETextEstructures[i]);
          Destroy(textValid[i]);
      }

      RETextEstructures = new List<GameObject>();
      textValid = new List<GameObject>();

      foreach(Estructura estructura in BuildingsStatus.instance.estructuras)
      {
          if(estructura.IsInTheScene(SceneManager.GetActiveScene().name))
          {
            // The prefab's text is set before each Instantiate so the clone copies it, then
            // cleared before the second label so that one starts empty.
            GameManager.instance.textPrefab.GetComponent<Text>().text = "" + estructura.GetTotalRE();
            RETextEstructures.Add(
                Instantiate(GameManager.instance.textPrefab,
                Camera.main.WorldToScreenPoint(estructura.GetCenter()),
                Quaternion.identity,
                GameObject.FindGameObjectWithTag("canvas").transform));
                GameManager.instance.textPrefab.GetComponent<Text>().text = "";
            textValid.Add(
                Instantiate(GameManager.instance.textPrefab,
                Camera.main.WorldToScreenPoint(new Vector2(estructura.GetCenter().x, estructura.GetCenter().y+2)),
                Quaternion.identity,
                GameObject.FindGameObjectWithTag("canvas").transform));
          }
      }
    }

    /// <summary>
    /// Returns a new list with the same entries, where the higher index's atoms are appended to the
    /// lower index's entry; a == b returns the copy unchanged. In UpdateStructures, a is
    /// indexNear[0], the lowest match, so atoms collect there.
    /// </summary>
    private List<Estructura> MergeStructures(List<Estructura> lista, int a, int b)
    {
        List<Estructura> merged = new List<Estructura>(lista);
        if(a == b)
        {
            return merged;
        }

        if(a>b)
        {
            foreach(AtomStructure atom in lista[a].atoms)
            {
                merged[b].atoms.Add(atom);
            }
        }
        else
        {
            foreach(AtomStructure atom in lista[b].atoms)
            {
                merged[a].atoms.Add(atom);
            }
        }

        return merged;
    }

    /// <summary>
    /// Calls Delete on each structure in the active scene. A result of 1 stops the search, 0
    /// removes that structure and stops, and other results try the next one; the break after Remove
    /// ends the foreach before the changed list is read again.
    /// </summary>
    private void DeleteRE(string name, Vector3Int pos)
    {
        foreach(Estructura estructura in BuildingsStatus.instance.estructuras)
        {
            if(estructura.IsInTheScene(SceneManager.GetActiveScene().name))
            {
                int result = estructura.Delete(name, pos);
                if(result==1)
                {
                    break;
                }
                else if(result==0)
                {
                    BuildingsStatus.instance.estructuras.Remove(estructura);
                    break;
                }
            }
        }

        // Regrouping runs even when no structure matched, and the labels are redrawn afterwards.
        ReCalculateStructures();
        ShowREEstructures();
    }

    /// <summary>
    /// Collects the active scene's atoms, keeps other scenes' structures as they are, and feeds the
    /// atoms back through UpdateStructures one by one. Grouping is rebuilt from adjacency alone, so
    /// removing a linking piece splits a structure; each rebuilt structure starts from the scene's
    /// puntosRE, and labels are redrawn after every atom.
    /// </summary>
    private void ReCalculateStructures()
    {
        List<AtomStructure> sceneAtoms = new List<AtomStructure>();
        List<Estructura> otherScenes = new List<Estructura>();
        foreach(Estructura estructura in BuildingsStatus.instance.estructuras)
        {
            if(estructura.IsInTheScene(SceneManager.GetActiveScene().name))
            {
                sceneAtoms.AddRange(estructura.atoms);
            }
            else
            {
                otherScenes.Add(estructura);
            }
        }

        BuildingsStatus.instance.estructuras = new List<Estructura>(otherScenes);

        foreach(AtomStructure atom in sceneAtoms)
        {
            UpdateStructures(atom);
        }
    }

    /// <summary>
    /// Destroys the labels but leaves both lists holding the destroyed objects; ShowREEstructures
    /// replaces the lists the next time it runs.
    /// </summary>
    public void DeleteText()
    {
      foreach(GameObject label in RETextEstructures)
      {
          Destroy(label);
      }

      foreach(GameObject label in textValid)
      {
          Destroy(label);
      }
    }

    private bool IsNear(Vector3Int a, Vector3Int b, float radius)
    {
        if(Vector3Int.Distance(a, b) <= radius)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Places a three-tile wall from the item's BuildObject: wallDown at the cell under worldPos,
    /// wallUp one row above and wallBorder two rows above. With addAtom false, the tiles and
    /// location entry are placed without touching the structures.
    /// </summary>
    public void AddWall(Vector3 worldPos, string name, bool addAtom)
    {
        Vector3 pos = wallTilemap.WorldToCell(worldPos);
        Vector3Int posAux = new Vector3Int((int)pos.x, (int)pos.y, (int)pos.z);
        wallLocations.Add(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));

        BuildObject buildScript = GameManager.instance.GetItemDetails(name).prefabInScene.gameObject.GetComponent<BuildObject>();
        wallTilemap.SetTile(posAux, buildScript.wallDown);
        posAux.y++;
        wallViewTilemap.SetTile(posAux, buildScript.wallUp);
        posAux.y++;
        wallBorderTilemap.SetTile(posAux, buildScript.wallBorder);

        if(addAtom)
            AddAtom(name, buildScript.RE, new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z), AtomStructure.TypeOfAtom.wall);
        placeObject.Play();
    }

    /// <summary>
    /// type picks the tilemap, location list, tile and atom type: "floor" uses the BuildObject's
    /// middle tile, "roof" its ruleTile, and "door" or "doors" its door tile.
    /// </summary>
    public void AddFloorOrRoofOrDoors(Vector3 worldPos, string type, string name, bool addAtom)
    {
        Vector3 pos = new Vector3();
        Tilemap tilemap = new Tilemap();
        List<Vector3Int> locationList = new List<Vector3Int>();
        RuleTile tile = new RuleTile();
        BuildObject buildScript = GameManager.instance.GetItemDetails(name).prefabInScene.gameObject.GetComponent<BuildObject>();
        AtomStructure.TypeOfAtom atomType = AtomStructure.TypeOfAtom.floor;
        Tile floorTile = new Tile();

        if(type=="floor")
        {
          tilemap = floorTilemap;
          locationList = floorLocations;
          floorTile = buildScript.middle;
          atomType = AtomStructure.TypeOfAtom.floor;
        }
        else if(type=="roof")
        {
          tilemap = roofTilemap;
          locationList = roofLocations;
          tile = buildScript.ruleTile;
          atomType = AtomStructure.TypeOfAtom.roof;
        }
        else if(type=="door" || type=="doors")
        {
          tilemap = doorsTilemap;
          locationList = doorLocation;
          tile = buildScript.door;
          atomType = AtomStructure.TypeOfAtom.door;
        }

        pos = tilemap.WorldToCell(worldPos);
        Vector3Int posAux = new Vector3Int((int)pos.x, (int)pos.y, (int)pos.z);
        // locationList refers to the chosen field's list, so this Add lands in floorLocations,
        // roofLocations or doorLocation.
        locationList.Add(new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z));
        if(type=="floor")
          tilemap.SetTile(posAux, floorTile);
        else
          tilemap.SetTile(posAux, tile);

        // Only the exact value "door" fills the second cell above; "doors" places a single tile.
        if(type=="door")
        {
          posAux.y++;
          tilemap.SetTile(posAux, tile);
        }

        if(addAtom)
            AddAtom(name, buildScript.RE, new Vector3Int(Mathf.FloorToInt(worldPos.x), Mathf.FloorToInt(worldPos.y), (int)worldPos.z), atomType);
        placeObject.Play();
    }
}
