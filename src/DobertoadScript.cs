/*
 * Turns a tamed, selected animal into an ore finder. When the player stands within 3 units holding
 * one of the listed items and presses the button, one item is removed, the matching entries of
 * ores and ore are chosen, searching starts and a DetenerBusqueda timer runs for seakTime seconds.
 * While searching with no target, each OnUpdate in a scene whose name contains "_Mina" scans a
 * square of the mine tilemap for a tile named like selectedTile, and a hit is kept in position.
 * While a target exists, light moves through color[0] to color[3] by distance to that cell, and
 * color[4] means no target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.Experimental.Rendering.LWRP;
using UnityEngine.SceneManagement;

public class DobertoadScript : GenericAnimalScript
{

    public int[] distance;
    /// <summary>
    /// Five entries are read: 0 for the nearest band through 3 for the farthest, and 4 as the idle
    /// colour used on start, when the timer ends and when the target is lost.
    /// </summary>
    public Color[] color;
    /// <summary>
    /// items, ores and ore are parallel arrays: index i of items picks ores[i] and ore[i], so they
    /// need the same order, and ores and ore must be at least as long as items.
    /// </summary>
    public Item[] items;
    public GameObject[] ores;
    public Tile[] ore;
    public Tilemap mine;
    [HideInInspector] public GameObject selectedOre;
    public Tile selectedTile;
    public TileBase targetOre;
    /// <summary>
    /// Last cell the scan examined; after a hit it holds the found cell, and every later frame
    /// reuses it to check the tile is still there and to measure distance.
    /// </summary>
    private Vector3Int position;
    private Vector3Int dobertoadPosition;
    /// <summary>
    /// Moved beside the animal to match its heading; visible only while tamed and selected.
    /// </summary>
    public GameObject luz;
    public Light2D light;
    [HideInInspector] public bool searching;
    public bool dobertoadtarget;
    public Vector3 right;
    public Vector3 up;
    public Vector3 left;
    public Vector3 down;

    /// <summary>
    /// Search length in seconds, passed to DetenerBusqueda on each order.
    /// </summary>
    public int seakTime = 60;
    /// <summary>
    /// Handle of the running timer, kept so a new order can stop it first.
    /// </summary>
    private Coroutine busqueda;

    public override void OnStart()
    {
        // Starts on the idle colour; color needs at least five entries or this line throws.
        light.color= color[4];
        try
        {
            // Find returns null when no object has that name, and GetComponent then throws; the
            // empty catch keeps the mine set in the Inspector.
            mine = GameObject.Find("Minerales").GetComponent<Tilemap>();
        }

        catch (System.Exception)
        {
        }
    }

    public override void animalSit()
    {

    }

    public override void animalStanUp()
    {

    }

    public override void Habilidad()
    {
        // Both the prompt and the order need the animal tamed, selected and within 3 units of the
        // player.
        if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3 && tamed == true && targetPlayer == true)
        {
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Ordena al dobertoad comenzar a buscar con un mineral";
            // Marks the shared panel as shown this frame, so no else branch hides it before a
            // later frame.
            disabledInstructions = false;
            if (InputManager.XButtonRelease())
            {
                // Only the active quick-access item is matched. The loop has no break, so every
                // index whose entry equals it runs the block.
                for (int i = 0; i < items.Length; i++)
                {
                    if(items[i] == QuickAccessInv.instance.activeItem)
                    {
                        GameManager.instance.DeleteItem(QuickAccessInv.instance.activeItem.itemName, 1);
                        selectedOre = ores[i];
                        selectedTile = ore[i];
                        searching = true;
                        // Each press stops the earlier timer, so an older timer cannot end a newer
                        // search early.
                        if (busqueda != null) StopCoroutine(busqueda);
                        busqueda = StartCoroutine(DetenerBusqueda(seakTime));
                    }
                }
            }
            
        }
        else
        {
            // Hides the shared panel once on leaving range; the flag stops a repeat hide on every
            // frame.
            if (!disabledInstructions)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                disabledInstructions = true;
            }
        }
    }

    /// <summary>
    /// Ends a search after seakTime seconds by clearing searching and any target and restoring the
    /// idle colour. Habilidad stops the previous run before starting a new one.
    /// </summary>
    public IEnumerator DetenerBusqueda(int seakTime)
    {
        yield return new WaitForSeconds(seakTime);
        searching = false;
        dobertoadtarget = false;
        light.color = color[4];
        StopCoroutine(DetenerBusqueda(seakTime));
    }

    public override void OnUpdate()
    {
        // A right mouse release deselects a selected tamed animal; the light below follows the
        // animator flag, so it turns off as well.
        if (Input.GetMouseButtonUp(1) && (tamed == true && targetPlayer == true))
        {
            sameFrameSelect = true;
            targetPlayer = false;
            animator.SetBool("targetPlayer", targetPlayer);
            animalSit();
        }

        if (tamed)
        {
            // The light is switched on and then, in the same frame, off again when the animator's
            // targetPlayer is false, so only a tamed, selected animal shows it.
            luz.gameObject.SetActive(true);

            if (!animator.GetBool("targetPlayer"))
            {
                luz.gameObject.SetActive(false);
            }
            else
            {
                // When standing still, the light is placed from the last heading; when moving,
                // from the current one. A positive X uses the left offset and a negative X the
                // right, and X is tested before Y.
                if ((animator.GetFloat("moveX") == 0 && (animator.GetFloat("moveX") == 0)))
                {
                    if (animator.GetFloat("lastMoveX") > 0)
                    {
                        luz.transform.position = transform.position + left;
                    }
                    else if (animator.GetFloat("lastMoveX") < 0)
                    {
                        luz.transform.position = transform.position + right;
                    }
                    else if (animator.GetFloat("lastMoveY") > 0)
                    {
                        luz.transform.position = transform.position + down;
                    }
                    else if (animator.GetFloat("lastMoveY") < 0)
                    {
                        luz.transform.position = transform.position + up;
                    }
                }

                else if (animator.GetFloat("moveX") != 0 || animator.GetFloat("moveX") != 0)
                {
                    if (animator.GetFloat("moveX") > 0)
                    {
                        luz.transform.position = transform.position + left;
                    }
                    else if (animator.GetFloat("moveX") < 0)
                    {
                        luz.transform.position = transform.position + right;
                    }
                    else if (animator.GetFloat("moveY") > 0)
                    {
                        luz.transform.position = transform.position + down;
                    }
                    else if (animator.GetFloat("moveY") < 0)
                    {
                        luz.transform.position = transform.position + up;
                    }
                }

            }
        }
        else
        {
            luz.gameObject.SetActive(false);
        }
        
        // Scan only while a search runs and nothing has been found yet.
        if (searching == true && dobertoadtarget == false)
        {
            if (SceneManager.GetActiveScene().name.Contains("_Mina"))
            {
                // Covers from the truncated position minus 10 up to plus 9 on each axis, 400
                // cells. For example, at (3.7, -2.2) x runs from -7 to 12 and y from -12 to 7.
                for (int i = (int)transform.position.x - 10; i < (int)transform.position.x + 10; i++)
                {
                    for (int j = (int)transform.position.y - 10; j < (int)transform.position.y + 10; j++)
                    {
                        position = new Vector3Int(i, j, 0);
                        {
                            if (mine.GetTile(position) != null && mine.GetTile(position).name.Equals(selectedTile.name))
                            {
                                dobertoadtarget = true;
                                targetOre = mine.GetTile(position);
                                // This break and the check below leave both loops at the first
                                // match, so position keeps the hit.
                                break;
                            }
                        }
                    }

                    if (dobertoadtarget == true)
                    {
                        break;
                    }
                }
            }
        }

        if (dobertoadtarget == true)
        {
            dobertoadPosition = new Vector3Int((int)(this.transform.position.x), (int)(this.transform.position.y),0);
            // Rereads the stored cell each frame. If the tile was removed or replaced, the target
            // drops and the next frame scans again.
            if (mine.GetTile(position) != null && mine.GetTile(position).name.Equals(selectedTile.name))
            {
                // Bands by cell distance: over 20 drops the target, over 15 gives color[3], over
                // 10 color[2], over 5 color[1], otherwise color[0]. For example, a hit at offset
                // (8, 6) is 10 away and gives color[1]. Right after a scan a hit is at most about
                // 14.1 away, so the top two bands are reached only after the animal moves off.
                if (Vector3Int.Distance(dobertoadPosition, position) > 20)
                {
                    light.color = color[4];
                    dobertoadtarget = false;
                }
                else if(Vector3Int.Distance(dobertoadPosition, position) > 15)
                {
                    light.color = color[3];
                }
                else if (Vector3Int.Distance(dobertoadPosition, position) > 10)
                {
                    light.color = color[2];
                }
                else if (Vector3Int.Distance(dobertoadPosition, position) > 5)
                {
                    light.color = color[1];
                }
                else
                {
                    light.color = color[0];
                }
            }

            else
            {
                dobertoadtarget = false;
            }
        }
    }

    /// <summary>
    /// Ignores its argument and returns color[4].
    /// </summary>
    public Color setColor(int distance)
    {
        
        return color[4];
    }



}
