/*
 * Fills a rectangular area with randomly chosen mineral prefabs, one per grid cell, leaving out
 * cells where the wall tilemap has a tile. On initialization it builds a weighted pool of mineral
 * indices from the percentage and active arrays, then walks the grid row by row, drawing an index
 * from that pool for each free cell. Spawned minerals become children of this object and are
 * tracked in displayedObjects.
 */
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;
using UnityEngine.Tilemaps;

public class GeneradorMinas : AreaEditor
{
    List<GameObject> displayedObjects = new List<GameObject>();
    /// <summary>
    /// Weighted pool of indices into minerales, filled by CalcularCantidadPorMineral and sampled
    /// uniformly by CrearMinerales.
    /// </summary>
    List<int> cant = new List<int>();

    public Tilemap wallTilemap;

    [Header("Configuracion")]
    [InfoBox("las 3 listas deberan tener el mismo  tamaño", InfoBoxType.Normal)]
    [Header("Minerales")]
    [BoxGroup("Lista de minerales (prefab)")]
    [ReorderableList]
    [ShowAssetPreview(64, 64)]
    public GameObject[] minerales;

    /// <summary>
    /// porcentage and active are read by the same index as minerales.
    /// </summary>
    [BoxGroup("Porcentaje de cada mineral")]
    [ReorderableList]
    [Range(0f,100f)]
    public float[] porcentage;

    [BoxGroup("Activacion de cada mineral")]
    [ReorderableList]
    public bool[] active;

    [BoxGroup("Activador")]
    public GameObject act;
    [Range(1f, 100f)]
    [BoxGroup("Activador")]
    [Label("Tamaño del Activador en relacion a pixer per unit")]
    public float actSize;
    [Range(1f, 100f)]
    [BoxGroup("Objeto")]
    [Label("Tamaño del objeto en relacion a pixer per unit")]
    public float objSize;
    Vector3 position;
    float xPos;
    float yPos;

    public bool mineralesGeneradores;

    int total;

    /// <summary>
    /// Generation runs once here from the AreaEditor initialization hook; InUpdate does nothing.
    /// </summary>
    public override void Inicialitation()
    {
        Generar();
    }
    public override void InUpdate()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag=="MainCamera" && mineralesGeneradores == false)
        {
            // Set once the first time an object tagged MainCamera enters this trigger.
            mineralesGeneradores = true;
        }
    }

    void Generar()
    {
        // The pool must be filled before CrearMinerales samples it.
        CalcularCentro();
        CalcularCantidadPorMineral();
        CrearMinerales();

    }

    void CalcularCantidadPorMineral()
    {
        // Builds a weighted pool: each active index is added ceil(porcentage) times, e.g. 30 and 70
        // give 100 entries, picking the first 30% of the time. porcentage and active must be at
        // least as long as minerales; all zeros or none active leave the pool empty and
        // CrearMinerales throws.
        for (int i = 0; i < minerales.Length; i++)
        {
            for(int a = 0; active[i] && a < porcentage[i]; a++)
            {
                cant.Add(i);
            }
        }
    }

    void CrearMinerales()
    {
        // Area is truncated to whole objSize cells, giving one candidate per cell stepped by objSize.
        int maxX = (int)(Area.x / objSize);
        int maxY = (int)(Area.y / objSize);
        GameObject obj = new GameObject();
        int objeto;

        for(int i = 0; i < maxY; i++)
        {

            yPos = transform.position.y - Area.y / 2 + 0.5f + objSize * i;

            for (int j = 0; j <maxX; j++)
            {
                xPos = transform.position.x - Area.x / 2 + 0.5f + objSize * j;
                position.x = xPos;
                position.y = yPos;
                position.z = 0;
                // A uniform index into the pool, mapped to a mineral index, so weights come from
                // how often each appears.
                objeto = Random.Range(0, cant.Count);
                objeto = cant[objeto];

                // The wall lookup point is offset by the whole part of half objSize, e.g. objSize
                // 3 adds 1 unit; with Area (10,6) at the origin the first cell spawns at
                // (-4.5,-2.5) but checks (-3.5,-1.5).
                yPos = transform.position.y - Area.y / 2 + (int)(objSize/2) + 0.5f + objSize * i;
                xPos = transform.position.x - Area.x / 2 + (int)(objSize / 2) + 0.5f + objSize * j;

                Vector3 localPlace = wallTilemap.WorldToCell(new Vector3( xPos, yPos, 0));
                Vector3Int place = new Vector3Int((int)localPlace.x, (int)localPlace.y, (int)localPlace.z);
                
                try 
                {
                    // A walled cell is skipped; an empty cell returns a null tile, so reading its
                    // name throws and the catch places the mineral.
                    if (wallTilemap.GetTile(place).name != null)
                        continue;
                }
                catch
                {
                    displayedObjects.Add(Instantiate(minerales[objeto], position, Quaternion.identity, gameObject.transform));
                }

            }
        }
    }
}
