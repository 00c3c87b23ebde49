using UnityEngine;




public class AtomStructure
{
    //el tilename sólo lo puede cambiar el constructor de la clase público
    string tileName;

    //atributos para aleatorizar mundo
    int puntosRE;

    //location show the position of the atom into a level
    Vector3Int location;

    public enum TypeOfAtom
    {
        floor, wall, roof, door
    }

    //Type could be floor, wall, roof or door
    TypeOfAtom type;

    /// <summary>
    /// Fields are set only here and have no setters, so an atom never changes after construction.
    /// </summary>
    public AtomStructure(string tileName, int puntosRE, Vector3Int location, TypeOfAtom type)
    {
        this.tileName = tileName;
        this.puntosRE = puntosRE;
        this.location = location;
        this.type = type;
    }

    public string GetTileName()
    {
        return tileName;
    }

    public int GetPuntosRE()
    {
        return puntosRE;
    }

    public Vector3Int GetLocation()
    {
        return location;
    }

    /// <summary>
    /// This hides object.GetType rather than overriding it, so a caller holding the atom as object
    /// gets the runtime Type instead.
    /// </summary>
    public TypeOfAtom GetType()
    {
        return type;
    }
}
