/*
 * Holds one minaEstructure per mine and a list of tile references, and exposes the first instance
 * through a static field. The mine scene classes read and write their own record through it.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;

//Script que lleva el conteo de los minerales y de la generacion de cada mina.

[System.Serializable]
public class MinasStatus : MonoBehaviour
{
    public static MinasStatus instance;


    [BoxGroup("Mina Iceland")]
    public minaEstructure minaIceland;

    [BoxGroup("Mina CrazyJungle")]
    public minaEstructure minaJungle;

    [BoxGroup("Mina SkullForest")]
    public minaEstructure minaForest;

    [BoxGroup("Mina GreatCanyon")]
    public minaEstructure minaCanyon;

    [BoxGroup("Mina Mountains")]
    public minaEstructure minaMountains;

    [BoxGroup("Mina Savannah")]
    public minaEstructure minaSavannah;

    [BoxGroup("Mina Mangrove")]
    public minaEstructure minaMangrove;

        

    /*--------------------------MINERALS AND TORCHES--------------------------*/

    [BoxGroup("Referencia Tiles")]
    public List<TilesReferences> tilesReferences;

    /*--------------------------VOID--------------------------*/

    private void Start()
    {
        // Every record is replaced with a fresh empty one here, so any torches or ore entered in
        // the inspector are dropped when Start runs.
        minaIceland = new minaEstructure();
        minaForest = new minaEstructure();
        minaJungle = new minaEstructure();
        minaMangrove = new minaEstructure();
        minaSavannah = new minaEstructure();
        minaMountains = new minaEstructure();
        minaCanyon = new minaEstructure();

        // A second MinasStatus still resets its own records, but instance keeps pointing at the
        // first one.
        if (instance == null)
        {
            instance = this;
        }
    }
}
