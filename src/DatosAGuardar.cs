/*
 * Serializable save-game container. It holds the current scene name, mine state per region, and
 * per-scene structures, antennas, chests and animals. It also holds mission flags, the inventory
 * as name/count pairs, ability unlock arrays and battle flags. Positions are stored as
 * Vector3Structure values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DatosAGuardar
{
    public string Escena;
    public Minas minas;


    public int NumeroDeAntenas;
    public List<SerializableEstructura> Estructuras;
    public List<SerializableAntena> antenas;
    public List<SerializableCofre> cofres;

    public List<AnimalsDataStruct> animals;

    public bool[] misionesactivas;
    public bool[] misionescompletadas;
    public bool isMissionActive;


    public List<Items> items;

    public AbilitiesSystem abilitiesSystem;

    public Battles battles;



    ///Minas
    [System.Serializable]
    public struct Minas
    {
        /// <summary>
        /// One SerializableMina per region, each as a named field rather than a collection. Adding
        /// a region means adding a field here.
        /// </summary>
        public SerializableMina minaIceland;
        public SerializableMina minaJungle;
        public SerializableMina minaCanyon;
        public SerializableMina minaForest;
        public SerializableMina minaSavannah;
        public SerializableMina minaMountains;
        public SerializableMina minaMangrove;
    }
    ///Antenas
    [System.Serializable]
    public struct SerializableAntena
    {
        /// <summary>
        /// Records an antenna's position, name and scene.
        /// </summary>
        public Vector3Structure position;
        public string nombre;
        public string escena;
        public SerializableAntena(Vector3Structure position, string nombre, string escena)
        {
            this.position = position;
            this.nombre = nombre;
            this.escena = escena;
        }
    }

    ///Cofres
    [System.Serializable]
    public struct SerializableCofre
    {
        public Vector3Structure position;
        public string scene;
        /// <summary>
        /// Item names and counts sit in two separate lists. The constructor stores the list
        /// references it is given, so later changes to those lists show up in the struct.
        /// </summary>
        public List<string> itemsHeld;
        public List<int> numberOfItems;

        public SerializableCofre(Vector3Structure position, string scene, List<string> itemsHeld, List<int> numberOfItems)
        {
            this.position = position;
            this.scene = scene;
            this.itemsHeld = itemsHeld;
            this.numberOfItems = numberOfItems;
        }

    }


    ///Minas

    [System.Serializable]
    public struct SerializableMina
    {
        /// <summary>
        /// A flag saying whether minerals were generated, stored next to the mineral list and the
        /// torch positions.
        /// </summary>
        public bool generatedMinerales;
        public List<SerializableMinerales> minerales;
        public List<Vector3Structure> torches;

        public SerializableMina(bool generatedMinerales, List<SerializableMinerales> minerales, List<Vector3Structure> torches)
        {
            this.generatedMinerales = generatedMinerales;
            this.minerales = minerales;
            this.torches = torches;
        }

    }

    ///Estructura

    [System.Serializable]
    public struct SerializableAtomStructure
    {
        /// <summary>
        /// One tile of a structure: tile name, a points value, its location and a numeric type.
        /// </summary>
        public string tileName;
        public int puntosRE;
        public Vector3Structure location;
        public int type;
        public SerializableAtomStructure(string tileName, int puntosRE, Vector3Structure location, int type)
        {
            this.tileName = tileName;
            this.puntosRE = puntosRE;
            this.location = location;
            this.type = type;
        }
    }

    [System.Serializable]
    public struct SerializableEstructura
    {
        /// <summary>
        /// Groups a structure's atoms by scene, together with the points it needs.
        /// </summary>
        public int puntosRENecesarios;
        public string scene;
        public List<SerializableAtomStructure> serializableAtoms;
        public SerializableEstructura(int puntosRENecesarios, string scene, List<SerializableAtomStructure> serializableAtoms)
        {
            this.puntosRENecesarios = puntosRENecesarios;
            this.scene = scene;
            this.serializableAtoms = serializableAtoms;
        }
    }

    //Items
    [System.Serializable]
    public struct Items
    {
        /// <summary>
        /// Pairs an item name with its count in one entry.
        /// </summary>
        public string itemName;
        public int numberOfItems;

        public Items(string itemName, int numberOfItems)
        {
            this.itemName = itemName;
            this.numberOfItems = numberOfItems;
        }
    }

    [System.Serializable]
    public struct AnimalsDataStruct
    {
        public List<Vector3Structure> animalsPosition;
        public List<string> animalsName;
        /// <summary>
        /// Holds AnimalScript references directly, next to the parallel name and position lists for
        /// the scene.
        /// </summary>
        public List<AnimalScript> animalsData;
        public string scene;
        public bool newAnimal;

        public AnimalsDataStruct(string scene, List<Vector3Structure> animalsPosition, List<string> animalsName, List<AnimalScript> animalsData, bool newAnimal)
        {
            this.scene = scene;
            this.animalsPosition = animalsPosition;
            this.animalsName = animalsName;
            this.animalsData = animalsData;
            this.newAnimal = newAnimal;

        }
    }

    //AbilitiesStats
    [System.Serializable]
    public struct AbilitiesSystem
    {
        /// <summary>
        /// Seven bool arrays. Their lengths are not fixed here.
        /// </summary>
        public bool[] mine;
        public bool[] naturalR;
        public bool[] materials;
        public bool[] tools;
        public bool[] microchips;
        public bool[] overcloking;
        public bool[] energyTank;
    }
    
    [System.Serializable]
    public struct Battles
    {
        /// <summary>
        /// Able/Completed flag pairs for three battles.
        /// </summary>
        public bool FinalBattleAble;
        public bool FinalBattleCompleted;
        public bool OnixBattleAble;
        public bool OnixBattleCompleted;
        public bool MeotorBattleAble;
        public bool MeotorBattleCompleted;
    }
}
