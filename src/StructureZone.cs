/*
 * Holds its own copy of a list of atoms. Atoms can be removed by index or by reference, and
 * GetTotalRE sums their GetPuntosRE with nothing extra added.
 */
using System.Collections.Generic;
using UnityEngine;

public class StructureZone
{
    public List<AtomStructure> atoms;

    public StructureZone(List<AtomStructure> atoms)
    {
        this.atoms = new List<AtomStructure>(atoms);
    }

    public bool IsSave()
    {
        return true;
    }
    
    public void RemoveAtom(int index)
    {
        atoms.RemoveAt(index);
    }
    public void RemoveAtom(AtomStructure atom)
    {
        atoms.Remove(atom);
    }
    public int GetTotalRE()
    {
        int totalRE = 0;
        for (int i = 0; i < atoms.Count; i++)
        {
            totalRE += atoms[i].GetPuntosRE();
        }
        return totalRE;
    }
}
