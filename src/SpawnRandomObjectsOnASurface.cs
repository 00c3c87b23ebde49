/*
 * Every time seconds, spawns Amount copies of obj at random cells of this Tilemap that hold a
 * tile, and the parent GridLayout turns each cell into a world position. The coroutine restarts
 * itself, so spawning repeats for as long as the object lives.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using NaughtyAttributes;

public class SpawnRandomObjectsOnASurface : MonoBehaviour
{
    Tilemap tilemap;
    GridLayout gridLayout;

    [BoxGroup("Configuracion")]
    [Range(0, 20)]
    public int Amount;
    [BoxGroup("Configuracion")]
    [Range(0, 1000)]
    public float time;

    [BoxGroup("Objecto")]
    public GameObject obj;

    void Start()
    {
        tilemap = GetComponent<Tilemap>();
        gridLayout = GetComponentInParent<GridLayout>();

        StartCoroutine(GenerarCo());
    }



    private void Generar()
    {
        for (int i = 0; i < Amount; i++)
        {
            Instantiate(obj, RandomPointInsideTileMap(tilemap), Quaternion.identity);
        }
    }


    System.Collections.IEnumerator GenerarCo()
    {
        yield return new WaitForSeconds(time);
        Generar();

        StartCoroutine(GenerarCo());
    }

    public Vector2 RandomPointInsideTileMap(Tilemap tilemap)
    {
        while (true)
        {
            Vector2 rndPosWithin;
            // The int form of Random.Range excludes its maximum, which matches cellBounds, whose
            // xMax and yMax lie one past the last cell.
            rndPosWithin = new Vector2(Random.Range(tilemap.cellBounds.xMin, tilemap.cellBounds.xMax), Random.Range(tilemap.cellBounds.yMin, tilemap.cellBounds.yMax));
            if (tilemap.HasTile((Vector3Int)ToInt2(rndPosWithin)))
            {
                if (gridLayout)
                {
                    // CellToWorld returns the cell's origin corner, not its center.
                    return gridLayout.CellToWorld((Vector3Int)ToInt2(rndPosWithin));
                }
                else
                {
                    Debug.Log("NO GRID");
                }
            }
        }
    }

    public static Vector2Int ToInt2(Vector2 v)
    {
        // The cast truncates. The values passed here are already whole numbers from the int form
        // of Random.Range.
        return new Vector2Int((int)v.x, (int)v.y);
    }
}
