/*
 * Graph node for one wall atom. nodes holds the linked neighbours that StructureAnalyzer fills in.
 * The getters find the neighbour at an exact unit offset on x or y, with y increasing upward, and
 * GetDir maps StructureAnalyzer's directions onto them.
 */
using System.Collections.Generic;
using UnityEngine;

public class StructureNode
{
    public AtomStructure atom;
    public List<StructureNode> nodes;

    public StructureNode(AtomStructure atom)
    {
        this.atom = atom;
        nodes = new List<StructureNode>();
    }

    /// <summary>
    /// Copies the given list, so later changes to the caller's list do not alter this node's
    /// neighbours.
    /// </summary>
    public StructureNode(AtomStructure atom, List<StructureNode> nodes)
    {
        this.atom = atom;
        this.nodes = new List<StructureNode>(nodes);
    }

    public StructureNode(AtomStructure atom, StructureNode node)
    {
        this.atom = atom;
        nodes = new List<StructureNode>();
        nodes.Add(node);
    }

    /// <summary>
    /// Returns the first neighbour with the same x and y + 1, or null. Only x and y are compared,
    /// so z is ignored.
    /// </summary>
    public StructureNode GetTopNode()
    {
        foreach (var item in nodes)
        {
            if (item.atom.GetLocation().x - atom.GetLocation().x == 0)
            {
                if (item.atom.GetLocation().y - atom.GetLocation().y == 1)
                {
                    return item;
                }
            }
        }
        return null;
    }

    public StructureNode GetBottomNode()
    {
        foreach (var item in nodes)
        {
            if (item.atom.GetLocation().x - atom.GetLocation().x == 0)
            {
                if (item.atom.GetLocation().y - atom.GetLocation().y == -1)
                {
                    return item;
                }
            }
        }
        return null;
    }
    public StructureNode GetRightNode()
    {
        foreach (var item in nodes)
        {
            if (item.atom.GetLocation().y - atom.GetLocation().y == 0)
            {
                if (item.atom.GetLocation().x - atom.GetLocation().x == 1)
                {
                    return item;
                }
            }
        }
        return null;
    }
    public StructureNode GetLeftNode()
    {
        foreach (var item in nodes)
        {
            if (item.atom.GetLocation().y - atom.GetLocation().y == 0)
            {
                if (item.atom.GetLocation().x - atom.GetLocation().x == -1)
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// none and any unlisted value return null, which callers treat as having no neighbour that
    /// way.
    /// </summary>
    public StructureNode GetDir(StructureAnalyzer.Direccion direccion)
    {
        if (direccion == StructureAnalyzer.Direccion.Down)
        {
            return GetBottomNode();
        } else if (direccion == StructureAnalyzer.Direccion.Up)
        {
            return GetTopNode();
        } else if (direccion == StructureAnalyzer.Direccion.Right)
        {
            return GetRightNode();
        } else if (direccion == StructureAnalyzer.Direccion.Left)
        {
            return GetLeftNode();
        }
        return null;
    }
}
