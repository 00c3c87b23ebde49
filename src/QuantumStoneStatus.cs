/*
 * Tracks which scene holds the quantum stone and where it is, and spawns it until it has been
 * picked. Start chooses a random scene from ScenesStatus. InstancieateQuantumStone finds a free
 * tiled spot and spawns the stone there, and LoadQuantumStone respawns it at the saved position.
 * Each StormEvent, which Awake subscribes to, removes the stone from the current scene if it is
 * there, draws a new scene, and spawns the stone immediately when the new scene is the current
 * one.
 */
using UnityEngine.Tilemaps;
using UnityEngine.SceneManagement;
using UnityEngine;
using NaughtyAttributes;

public class QuantumStoneStatus : MonoBehaviour
{
    [BoxGroup("QuantumStone")]
    [SerializeField] public GameObject QuantumStone;
    [BoxGroup("QuantumStone")]
    [SerializeField] public string scene;
    [BoxGroup("QuantumStone")]
    [SerializeField] public Vector2 position;
    [HideInInspector]
    public bool instancied;
    [HideInInspector]
    public bool alreadyPicked;
    void Awake()
    {
        ThormentEvents.StormEvent.AddListener(Restart);
    }


    void Start()
    {
        scene = GetComponent<ScenesStatus>().escenas[Random.Range(0, GetComponent<ScenesStatus>().escenas.Count)].name;
    }

    public void InstancieateQuantumStone(Tilemap tilemap)
    {
        // Once the stone is picked, this method and LoadQuantumStone do nothing.
        if (!alreadyPicked)
        {
            position = RandomPointInsideTileMap(tilemap);
            Instantiate(QuantumStone, position, Quaternion.identity);
            instancied = true;
        }
    }

    public Vector2 RandomPointInsideTileMap(Tilemap tilemap)
    {
        Vector2 tilePosition;

        // Retries until the chosen cell holds a tile and no 2D collider lies within 2.5 units of
        // its cell coordinates.
        do
        {
            // The int overload of Random.Range excludes its maximum, so cells run from xMin to
            // xMax minus 1, all inside cellBounds.
            tilePosition = new Vector2(Random.Range(tilemap.cellBounds.xMin, tilemap.cellBounds.xMax), Random.Range(tilemap.cellBounds.yMin, tilemap.cellBounds.yMax));

        } while (!tilemap.HasTile((Vector3Int)ToInt2(tilePosition)) || Physics2D.OverlapCircle(tilePosition, 2.5f));

        // Turns the chosen cell into a world position using the layout on the object named Grid.
        return GameObject.Find("Grid").GetComponent<GridLayout>().CellToWorld((Vector3Int)ToInt2(tilePosition));
    }

    public static Vector2Int ToInt2(Vector2 v)
    {
        // The casts truncate toward zero, so (3.9, -2.5) becomes (3, -2).
        return new Vector2Int((int)v.x, (int)v.y);
    

    }

    public void LoadQuantumStone()
    {
        if (!alreadyPicked)
        {
            Instantiate(QuantumStone, position, Quaternion.identity);
        }
    }
    

    public void Restart()
    {
       // Destroys the QuantumStone-tagged object only when the stone's scene matches the
       // SceneController's scene.
       if (scene.Equals(GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().scene))
        {
            Destroy(GameObject.FindGameObjectWithTag("QuantumStone"));
        }
        // The new draw can land on the same scene again. Clearing instancied marks the stone as
        // not yet placed.
        scene = GetComponent<ScenesStatus>().escenas[Random.Range(0, GetComponent<ScenesStatus>().escenas.Count)].name;
        instancied = false;
        if (scene.Equals(GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().scene))
        {
            InstancieateQuantumStone(GameObject.FindGameObjectWithTag("Wrasp").GetComponent<Tilemap>());
        }
    }

}
