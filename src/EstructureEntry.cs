/*
 * Door interaction trigger. While the player is inside the collider, each frame shows an open or
 * close prompt on the canvas, chosen by whether QuickAccessInv finds a wall tile at the player's
 * position, and on the Y button calls Control. Control swaps the two stacked door tiles between
 * their marco and door tiles from GameManager's item details, clears or restores the wall and
 * wall-view tiles, and moves the player 0.6 units when closing. When no door is registered at the
 * player's cell, it retries two cells lower, treating the player as coming from inside.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

public class EstructureEntry : MonoBehaviour
{
    public GameObject text;
    private GameObject instanciedText;
    private Tilemap doorsTilemap;
    private Tilemap wallTilemap;
    private Tilemap wallViewTilemap;
    private Tilemap wallBorderTilemap;
    public bool onCollision;
    public float distance;

    private void Start(){
        // The four tilemaps are looked up by scene object name, so Start throws if any of them is
        // missing or renamed.
        doorsTilemap = GameObject.Find("Doors").GetComponent<Tilemap>();
        wallTilemap = GameObject.Find("Wall").GetComponent<Tilemap>();
        wallBorderTilemap = GameObject.Find("Wall Border").GetComponent<Tilemap>();
        wallViewTilemap = GameObject.Find("Wall View").GetComponent<Tilemap>();
    }

    /// <summary>
    /// Only raises the flag; the prompt is built in Update while the flag holds.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.transform.tag == "Player"){
            onCollision = true;
        }
    }

    public void Update() {
        if(onCollision){
            // A wall tile at the player's spot means the door is closed, so the prompt offers to
            // open it.
            if(QuickAccessInv.instance.VerifyIf(wallTilemap, PlayerController.instance.transform.position)){
                text.GetComponentInChildren<Text>().text = "Presiona Q para abrir la puerta";
                // The prefab's text is set first so a new instance copies the current message; it
                // is created only once, at half the screen width and y 210, under the object
                // tagged canvas.
                if(!instanciedText){
                    Destroy(instanciedText);
                    instanciedText = Instantiate(text, new Vector3(Screen.width / 2, 210, 0), Quaternion.identity, GameObject.FindGameObjectWithTag("canvas").transform);
                }
            }else{
                text.GetComponentInChildren<Text>().text = "Presiona Q para cerrar la puerta";
                if(!instanciedText){
                    Destroy(instanciedText);
                    instanciedText = Instantiate(text, new Vector3(Screen.width / 2, 210, 0), Quaternion.identity, GameObject.FindGameObjectWithTag("canvas").transform);
                }
            }
            // The prompt already on screen follows the door's state too.
            instanciedText.GetComponentInChildren<Text>().text = text.GetComponentInChildren<Text>().text;
            if(InputManager.YButton()){
                Vector3 playerInMapPos = PlayerController.instance.transform.position;
                // doorPos comes from the doors tilemap's own cell conversion, while worldPosInt
                // below is the key looked up in doorLocation.
                Vector3Int doorPos = doorsTilemap.WorldToCell(new Vector3(playerInMapPos.x, playerInMapPos.y , (int)playerInMapPos.z));
                Vector3 worldPos = new Vector3 (playerInMapPos.x, playerInMapPos.y, playerInMapPos.z);
                // Floored as the building keys are, so -0.5 falls in cell -1.
                Vector3Int worldPosInt = new Vector3Int(Mathf.FloorToInt(playerInMapPos.x), Mathf.FloorToInt(playerInMapPos.y), (int)playerInMapPos.z);
                // fromInside is false here because the player is standing on the door cell itself.
                Control(doorPos, worldPos, worldPosInt, false);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if(collision.gameObject.transform.tag != "Player") return;
        // Clearing the flag and destroying the prompt means a fresh prompt is made on the next
        // entry.
        onCollision = false;
        Destroy(instanciedText);
    }

    public void Control(Vector3Int doorPos, Vector3 worldPos, Vector3Int worldPosInt, bool fromInside){
        if(BuildingModeScript.instance.doorLocation.Contains(worldPosInt)){
            // Wall present means closed: opening swaps the door cell and the cell above to the
            // item's marco tile and removes the wall at the cell and the wall-view tile one unit
            // up.
            if(QuickAccessInv.instance.VerifyIf(wallTilemap, worldPos)){
                try
                {
                    // Each tile's name is looked up in GameManager's item details to reach its
                    // BuildObject; if a cell is empty or a lookup fails, the catch ends the whole
                    // step quietly.
                    doorsTilemap.SetTile(doorPos, GameManager.instance.GetItemDetails(doorsTilemap.GetTile(doorPos).name).prefabInScene.gameObject.GetComponent<BuildObject>().marco);
                    doorsTilemap.SetTile(new Vector3Int(doorPos.x, doorPos.y + 1, doorPos.z), GameManager.instance.GetItemDetails(doorsTilemap.GetTile(new Vector3Int(doorPos.x, doorPos.y + 1, doorPos.z)).name).prefabInScene.gameObject.GetComponent<BuildObject>().marco);
                    ChangeWall(wallTilemap, worldPos, null);
                    ChangeWall(wallViewTilemap, new Vector3(worldPos.x, worldPos.y + 1, worldPos.z), null);
                }
                catch
                {}
            }else{
                try
                {
                    doorsTilemap.SetTile(doorPos, GameManager.instance.GetItemDetails(doorsTilemap.GetTile(doorPos).name).prefabInScene.gameObject.GetComponent<BuildObject>().door);
                    doorsTilemap.SetTile(new Vector3Int(doorPos.x, doorPos.y + 1, doorPos.z), GameManager.instance.GetItemDetails(doorsTilemap.GetTile(new Vector3Int(doorPos.x, doorPos.y + 1, doorPos.z)).name).prefabInScene.gameObject.GetComponent<BuildObject>().door);
                    // The wall tile used when closing is taken from the neighbouring cell at x +
                    // 1, whose BuildObject supplies wallDown for the door cell and wallUp for the
                    // view one unit above.
                    Vector3Int cellPosition = wallTilemap.WorldToCell(new Vector3Int(worldPosInt.x + 1, worldPosInt.y, worldPosInt.z));
                    ChangeWall(wallTilemap, worldPos, GameManager.instance.GetItemDetails(wallTilemap.GetTile(cellPosition).name).prefabInScene.gameObject.GetComponent<BuildObject>().wallDown);
                    ChangeWall(wallViewTilemap, new Vector3(worldPos.x, worldPos.y + 1, worldPos.z), GameManager.instance.GetItemDetails(wallTilemap.GetTile(cellPosition).name).prefabInScene.gameObject.GetComponent<BuildObject>().wallUp);
                    Vector3 playerPosition = PlayerController.instance.transform.position;
                    // When coming from inside, the player stands two cells above the door and is
                    // moved 0.6 up; otherwise 0.6 down.
                    if(fromInside){
                        PlayerController.instance.transform.position = new Vector3(playerPosition.x, playerPosition.y + 0.6f, playerPosition.z);
                    }else{
                        PlayerController.instance.transform.position = new Vector3(playerPosition.x, playerPosition.y - 0.6f, playerPosition.z);
                    }
                }
                catch
                {}
            }
        }else{
            // Example: player key (4,7) with a door at (4,5); all three positions shift by -2 and
            // Control runs again with fromInside true, which then takes the first branch because
            // (4,5) is known to be a door.
            if(BuildingModeScript.instance.doorLocation.Contains(new Vector3Int(worldPosInt.x, worldPosInt.y - 2 , worldPosInt.z))){
                doorPos = new Vector3Int(doorPos.x, doorPos.y - 2, doorPos.z);
                worldPos = new Vector3(worldPos.x , worldPos.y - 2, worldPos.z); 
                worldPosInt = new Vector3Int(worldPosInt.x, worldPosInt.y - 2, worldPosInt.z);
                Control(doorPos, worldPos, worldPosInt, true);
            }
        }
    }

    private void ChangeWall(Tilemap tilemap, Vector3 worldPos, RuleTile ruleTile){
        // The cell is always computed with wallTilemap's grid, so wallViewTilemap is written at
        // the same cell coordinates; a null ruleTile removes the tile.
        Vector3 cellPosition = wallTilemap.WorldToCell(worldPos);
        tilemap.SetTile(new Vector3Int((int)cellPosition.x, (int)cellPosition.y, (int)cellPosition.z), ruleTile);
    }
}
