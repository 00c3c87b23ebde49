using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

/// <summary>
/// Scatters Amount copies of obj around the first outline of Area, walking its vertices in order
/// with a random offset on each.
/// </summary>
public class GeneradorRandomObj : MonoBehaviour
{
    public GameObject obj;
    public PolygonCollider2D Area;
    [Range(1, 7000)]
    public int Amount;
    private Vector3 position;
    private float x;
    private float y;
    float xNoise;
    float yNoise;
    [MinMaxSlider(-100f, 100f)]public Vector2 NoiseMinMax_X;
    [MinMaxSlider(-100f, 100f)]public Vector2 NoiseMinMax_Y;
    
    List<GameObject> displayedObjects = new List<GameObject>();



    // Start is called before the first frame update
    void Start()
    {
        GeneracionRandom();
        
        ReordenarUpFirst();
        
    }

    /// <summary>
    /// Crea la aleatoriedad en el que aparecen los objetos dentro del area. < prefab > , <  zona >, < cantidad >
    /// </summary>
    /// <param name="obj"> Objeto que se quiere  "Clonar" </param>
    /// <param name="Area"> Forma en el que aparecen los objetos generados aleatorios </param>
    /// <param name="Amount"> Cantidad de objetos a generar / Cantidad de veces en la que se repite el ciclo</param>
    public void GeneracionRandom()
    {
        int i = 0; 
        for (int count = 0; count < Amount; count++) {

            // Wraps after the last vertex: a path of 4 points cycles through 0, 1, 2, 3.
            if (i >= Area.GetPath(0).Length)
            {
                i = 0;
            }

            xNoise = Random.Range(NoiseMinMax_X.x, NoiseMinMax_X.y);
            yNoise = Random.Range(NoiseMinMax_Y.x, NoiseMinMax_Y.y);

            x = Area.GetPath(0)[i].x + xNoise + Area.transform.position.x;
            y = Area.GetPath(0)[i].y + yNoise + Area.transform.position.y;

            
            position = new Vector3(x, y, 0);
            // Clones share the Area object's transform as parent, so moving it moves them all.
            displayedObjects.Add(Instantiate(obj, position, Quaternion.identity, Area.GetComponentInParent<Transform>()));
            
            i++;
        }
    }

    /// <summary>
    /// Sorts clones from highest to lowest y and gives lower ones higher sorting orders so they
    /// draw in front; every clone needs a Rigidbody2D and SpriteRenderer.
    /// </summary>
    public void ReordenarUpFirst()
    {
        displayedObjects.Sort(delegate (GameObject A, GameObject B) {
            float aY = A.GetComponent<Rigidbody2D>().position.y;
            float bY = B.GetComponent<Rigidbody2D>().position.y;
            if (aY == bY) { return 0; }
            else if (aY > bY) { return -1; }
            else { return 1; }
        });

        for (int i = 0; i < displayedObjects.Count; i++)
        {
            displayedObjects[i].transform.SetSiblingIndex(i);
            displayedObjects[i].GetComponent<SpriteRenderer>().sortingOrder = i;
        }
    }
}
