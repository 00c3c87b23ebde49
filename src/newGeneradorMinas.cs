using System;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Tilemaps;


//Esta clase es adaptable por cada mina, lo que tienes que cambiar es el porcentage de cada mineral.
//Crea una lista con todos los objetos posibles.
//Calcula el centro del mapa.
//Adapta los minerales para que queden perfectamente cuadrados.
//Crea un random y elige un mineral en base a su porcentaje.
//Instancia el bloque de tilemap asegurandose de que no choque con blockades o objetos del juego.


//El generador crea y mapea una cantidad de minerales que plantes generador.
public class newGeneradorMinas : AreaEditor
{
    [BoxGroup("Tilemap Minerales")]
    public Tilemap mineralesTilemap;

    [BoxGroup("Tilemap Pared")]
    public Tilemap wallTilemap;

    [BoxGroup("Tilemap overWrasp")]
    public Tilemap overWaspTilemap;

    [BoxGroup("Tilemap wrasp")]
    public Tilemap wraspTilemap;

    [BoxGroup("Object Life UI")]
    public GameObject objectLifeUI;

    [Header("Minerales")]
    [BoxGroup("Lista de minerales (prefab)")]
    [ReorderableList]
    [ShowAssetPreview(64, 64)]
    public List<Tile> minerales = new List<Tile>();

    [BoxGroup("Porcentaje de cada mineral")]
    [ReorderableList]
    [Range(0, 100)]
    public float[] porcentage;

    [Range(1, 100)]
    [BoxGroup("Objeto")]
    [Label("Tamaño del objeto en relacion a pixer per unit")]
    public float objSize;

    float xPos;
    float yPos;

    Vector3 globalPos;
    Vector3 tilemapPos;
    Vector3Int tilemapPosInt;


    [HideInInspector]
    public MinaScene minaScene;

    List<int> cant = new List<int>();



    //Inicializacion del area editor.
    public override void Inicialitation()
    {
        minaScene = GameObject.Find("MinaPrefab").GetComponent<MinaScene>();
        // Generation happens once per mine; later visits only load what was saved.
        if (!minaScene.getIfGenerated())
        {
            Generar();

            minaScene.setGenerated();
            // Generation only fills the saved list, so it is loaded here to draw the tiles now.
            minaScene.LoadMinerales();
        }
    }

    public override void InUpdate()
    {
        
    }


    //Crea los objetos.
    void Generar()
    {
        // Order matters: the weighted list must exist before placing. Calling Generar twice
        // doubles the weights.
        CalcularCentro();
        CalcularCantidadPorMineral();
        CrearMinerales();
    }



    //Calcula la cantidad de cada bloque según los porcentajes.
    void CalcularCantidadPorMineral()
    {
        // Each mineral index is added once per percentage point, e.g. 70 and 30 give 70 and 30
        // entries; a fractional value rounds up.
        for (int i = 0; i < minerales.Count; i++)
        {
            // porcentage needs at least as many entries as minerales; zero percent never picks
            // that mineral.
            for (int j = 0; j < porcentage[i]; j++)
            {
                cant.Add(i);
            }
        }
    }

    //Crea los minerales.
    void CrearMinerales()
    {
        // Cells are laid on an Area grid centred on this object, each objSize apart starting half
        // a unit in.
        int maxX = (int)(Area.x / objSize);
        for (int i = 0; i < (int)(Area.y / objSize); i++)
        {
            
            yPos = this.transform.position.y - Area.y / 2 + 0.5f + (objSize*i);

            for (int j = 0; j < maxX; j++)
            {
                xPos = this.transform.position.x - Area.x / 2 + 0.5f + (objSize * j);


                //Crea el random en el que elije que mineral poner.
                int r = UnityEngine.Random.Range(0, cant.Count);
                r = cant[r];


                //Calcula la posicion globales del objeto.
                globalPos = new Vector3(xPos, yPos, 0);



                //Calcula la posicion del tilemap para ponerlo en el lugar correcto.
                if (VerifyTilemap(wallTilemap, globalPos) && !VerifyTilemap(wraspTilemap, globalPos) && VerifyTilemap(overWaspTilemap, globalPos))
                {
                    // This writes to the shared fields that VerifyTilemap also uses, so it must
                    // come after the checks.
                    tilemapPos = mineralesTilemap.WorldToCell(globalPos);
                    tilemapPosInt = new Vector3Int((int)tilemapPos.x, (int)tilemapPos.y, (int)tilemapPos.z);

                    mineralesClass mineral = new mineralesClass(tilemapPosInt, minerales[r]);
                    minaScene.getMineralesSpawned().Add(mineral);

                }
            }
        }
    }


    /// <summary>
    /// Returns true when the cell is empty: GetTile yields null and reading .name throws.
    /// </summary>
    bool VerifyTilemap(Tilemap tilemap, Vector3 globalPos)
    {
        tilemapPos = tilemap.WorldToCell(globalPos);
        tilemapPosInt = new Vector3Int((int)tilemapPos.x, (int)tilemapPos.y, (int)tilemapPos.z);
        try
        {
            string givenPosTile = tilemap.GetTile(tilemapPosInt).name;
            return false;
        }
        catch
        {
            return true;
        }
    }
}
