/*
 * On Start, asks the subclass for its saved atom structures and, for each, registers it in
 * BuildingModeScript.instance.atoms and re-places its tile by type through BuildingModeScript,
 * always passing false as the last argument. SaveAtom appends to whatever list GetAtomStructures
 * returns, so a save is only kept if the subclass hands back the same stored list on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public abstract class BuildingsRestorer : MonoBehaviour
{
    void Start()
    {
        LoadAtoms();
    }

    public void LoadAtoms(){
        foreach (var item in GetAtomStructures())
        {
            BuildingModeScript.instance.atoms.Add(item);
            // The type checks are separate ifs, but each atom has one type, so at most one loader
            // runs; an atom of any other type is still added to atoms but gets no tile.
            if(item.GetType() == AtomStructure.TypeOfAtom.floor){ LoadFloor(item); }
            if(item.GetType() == AtomStructure.TypeOfAtom.wall){ LoadWall(item); }
            if(item.GetType() == AtomStructure.TypeOfAtom.roof){ LoadRoof(item); }
            if(item.GetType() == AtomStructure.TypeOfAtom.door){ LoadDoor(item); }
        }
    }

    public abstract List<AtomStructure> GetAtomStructures();

    private void LoadFloor(AtomStructure item){
        BuildingModeScript.instance.AddFloorOrRoofOrDoors(item.GetLocation(), "floor", item.GetTileName(), false);
    }
    private void LoadWall(AtomStructure item){
        BuildingModeScript.instance.AddWall(item.GetLocation(), item.GetTileName(), false);
    }
    private void LoadRoof(AtomStructure item){
        BuildingModeScript.instance.AddFloorOrRoofOrDoors(item.GetLocation(), "roof", item.GetTileName(), false);
    }
    private void LoadDoor(AtomStructure item){
        BuildingModeScript.instance.AddFloorOrRoofOrDoors(item.GetLocation(), "door", item.GetTileName(), false);
    }

    /// <summary>
    /// Any exception from the call or the add, for example a null list, is swallowed and reported
    /// as false instead.
    /// </summary>
    public bool SaveAtom(AtomStructure atom){
        try
        {
            GetAtomStructures().Add(atom);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
