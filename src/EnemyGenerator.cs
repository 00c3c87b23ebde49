/*
 * Spawn point that instantiates prefabs at points from the inherited GenerarPuntoRandom and
 * records every spawn in a list shared by all generators. Reordenar sorts that list so objects
 * higher on screen draw behind lower ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyGenerator : AreaEditor
{
    /// <summary>
    /// Static, so it holds spawns from every generator, which Reordenar then orders together.
    /// </summary>
    static List<GameObject> displayedObjects = new List<GameObject>();
    static int sortingIndex = 0;

    Vector3 position;

    public override void Inicialitation()
    {

    }

    public override void InUpdate()
    {

    }

    public void Generar(GameObject obj,int Amount)
    {
        CalcularCentro();
        for(int i = 0; i < Amount; i++)
        {
            position = GenerarPuntoRandom();
            displayedObjects.Add(Instantiate(obj, position, Quaternion.identity));
        }
    }

    public void Generar(GameObject obj)
    {
        CalcularCentro();
        position = GenerarPuntoRandom();
        displayedObjects.Add(Instantiate(obj, position, Quaternion.identity));
    }

    static public void Reordenar()
    {
        // Loopers destroyed since they were made are let go first.
        displayedObjects.RemoveAll(x => x == null);
        // Sorts by Rigidbody2D y, highest first; every entry needs a Rigidbody2D and a
        // SpriteRenderer.
        displayedObjects.Sort((A, B) =>
        {
            float valueA = A.GetComponent<Rigidbody2D>().position.y;
            float valueB = B.GetComponent<Rigidbody2D>().position.y;
            if (valueA == valueB)
            {
                return 0;
            }
            else if (valueA > valueB)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        });

        for (int i = 0; i < displayedObjects.Count; i++)
        {
            displayedObjects[i].transform.SetSiblingIndex(i);
            // sortingIndex never resets, so orders keep rising across calls: objects at y 5, 2 and
            // -1 with the counter at 10 get 10, 11 and 12.
            displayedObjects[i].GetComponent<SpriteRenderer>().sortingOrder = sortingIndex;
            sortingIndex++;
        }

    }
}
