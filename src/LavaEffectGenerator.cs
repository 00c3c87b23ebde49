using NaughtyAttributes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Spawns lava effect particles at random points of the area, keeping only those whose cell holds a
/// tile on the tilemap tagged "Lava".
/// </summary>
public class LavaEffectGenerator : AreaEditor {

    [Header("Configuracion")]
    [BoxGroup("Lista de Objetos")]
    //objetos a instanciar
    public GameObject obj;
    [BoxGroup("Objeto")]
    [Range(1, 7000)]
    //cantidad maxima de objetos
    public int MaXAmount;
    //posiciones donde se colocara el objeto
    Vector3 position;
    //cantidad de objetos en pantalla
    int displayedObjects = 0;

    Tilemap tilemap;
    bool tryLater;
    bool stop;

    public override void Inicialitation() {
        //se obtiene el objeto que se usara en la conicion de colocar el objeto segun el tag
        try {
            // If no object carries the tag, the lookup returns null and GetComponent throws;
            // Generar then retries the lookup once.
            tilemap = GameObject.FindGameObjectWithTag("Lava").GetComponent<Tilemap>();
        }
        catch (System.NullReferenceException) {
            tryLater = true;
        }

        // Starts the self-restarting spawn loop; each pass waits 0.1 to 1 seconds.
        StartCoroutine(GenerarCo());
    }

    public override void InUpdate() { }

    IEnumerator GenerarCo() {
        yield return new WaitForSeconds(Random.Range(.1f, 1));
        Generar();
        // Each pass starts a fresh coroutine instead of looping, so the chain goes on as long as
        // this component lives.
        StartCoroutine(GenerarCo());
    }

    void Generar() {
        if (!stop) {
            //condicion existente para obtener el objeto
            if (tilemap) {
                //comparativa de la catidad maxima permitida en pantall
                if (displayedObjects < MaXAmount) {
                    CalcularCentro();
                    // Five candidate points per pass; points off the lava tilemap are dropped, so
                    // fewer than five may appear.
                    for (int i = 0; i < 5; i++) {
                        //instancia del objeto
                        position = GenerarPuntoRandom();

                        var cellPosition = tilemap.WorldToCell(position);
                        // Rebuilds the cell position component by component from the WorldToCell
                        // result.
                        var newPosition = new Vector3Int(cellPosition.x, cellPosition.y, cellPosition.z);

                        try {
                            // GetTile returns null on an empty cell, so reading name throws and
                            // the catch skips the spawn; the tile check rests on that exception.
                            var actualTile = tilemap.GetTile(newPosition).name;
                            // Writes to the prefab asset before Instantiate so the copy inherits
                            // these values, life being 1.5 to 6 seconds.
                            obj.GetComponent<WaterEffect>().activeLifeCo = true;
                            obj.GetComponent<WaterEffect>().life = UnityEngine.Random.Range(1.5f, 6);
                            Instantiate(obj, position, Quaternion.identity);
                            displayedObjects++;
                        }
                        catch {}
                    }
                }
                else {
                    // Once at the cap, the count is resynced from the scene, since effects that
                    // fade out on their own never decrement it.
                    displayedObjects = GameObject.FindGameObjectsWithTag("LavaEffect").Length;
                }
            }
            else {
                try {
                    tilemap = GameObject.FindGameObjectWithTag("Lava").GetComponent<Tilemap>();
                }
                catch (System.NullReferenceException) {
                    // A second failed lookup sets stop, after which Generar never does anything
                    // again.
                    stop = true;
                    StopCoroutine(GenerarCo());
                }
            }

            
        }
    }


    private void OnTriggerExit2D(Collider2D collision) {
        //eliminacion del interno esta en pantalla
        if (collision.tag.Equals("LavaEffect")) {
            // Effects leaving this trigger are destroyed and uncounted.
            Destroy(collision.gameObject);
            displayedObjects--;
        }
    }

}
