/*
 * Traces the outline of a set of wall cells. Each wall becomes a node linked to the walls at most
 * one unit away, so only the four straight neighbours are linked and diagonals are not. After
 * construction, ClosestNode picks a starting node and one CloseLoop call walks the graph
 * recursively, adding cell centres to points until the walk returns to its start. The walk records
 * branch nodes and the directions taken so it can back up from dead ends. All walk state lives in
 * the fields, including the call counter, which is never reset, so each instance supports one
 * walk.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StructureAnalyzer
{
    public List<StructureNode> nodes;
    public List<Vector2> points;
    /// <summary>
    /// Direction currently walked in. none means no direction has been chosen yet.
    /// </summary>
    StructureAnalyzer.Direccion currentDir;
    /// <summary>
    /// Nodes with three or more neighbours, in the order first visited. A dead end backs up to the
    /// last one.
    /// </summary>
    List<StructureNode> otherOptions;
    StructureNode start;
    StructureNode lastNode;
    List<StructureNode> path;
    int cont;

    /// <summary>
    /// Directions in effect when branches or turns were met. It starts with none so that it is
    /// never empty at the first lookup.
    /// </summary>
    List<Direccion> lastDirs;

    public StructureAnalyzer(List<AtomStructure> atoms)
    {
        CalculateNodes(atoms);
        points = new List<Vector2>();
        lastDirs = new List<Direccion>();
        currentDir = Direccion.none;
        lastDirs.Add(currentDir);
        otherOptions = new List<StructureNode>();
        path = new List<StructureNode>();
    }

    /// <summary>
    /// Links every pair of distinct nodes whose locations are at most 1 apart. Example: (2,3) links
    /// to (3,3) but not to (3,4), which is about 1.41 away. The pair loop is quadratic in the
    /// number of walls.
    /// </summary>
    public void CalculateNodes(List<AtomStructure> atoms)
    {
        nodes = new List<StructureNode>();
        foreach (var items in atoms)
        {
            nodes.Add(new StructureNode(items));
        }
        for (int i = 0; i < nodes.Count; i++)
        {
            for (int j = 0; j < nodes.Count; j++)
            {
                if (i != j)
                {
                    if (Vector3Int.Distance(nodes[i].atom.GetLocation(), nodes[j].atom.GetLocation()) <= 1)
                    {
                        nodes[i].nodes.Add(nodes[j]);
                    }
                }
            }
        }
    }

    public bool CloseLoop(StructureNode node)
    {
        // Bounds the recursion to four calls per node. Example: 10 walls allow 40 calls before the
        // walk fails.
        cont++;
        if (cont > nodes.Count*4)
        {
            return false;
        }
        if (node == start)
        {
            points.Add(new Vector2(node.atom.GetLocation().x+0.5f, node.atom.GetLocation().y + 0.5f));
            return true;
        }
        if (node == null)
        {
            return false;
        }
        // The start is taken as the neighbour behind the current direction. On the first call
        // currentDir is none, so nothing is set. After the first step it becomes the node that was
        // just left, usually the starting node.
        if (start == null)
        {
            if (node.nodes.Count >= 2)
            {
                if (node != lastNode)
                {
                    start = node.GetDir(GetOpositeDirection(currentDir));
                }
            }
        }
        lastNode = node;
        // A node with fewer than two neighbours is a dead end. Without a recorded branch the walk
        // fails. With a branch, it steps backwards and drops one point and one path entry per step
        // until it reaches the last branch. When no node lies behind, it reuses earlier directions
        // from lastDirs.
        if (node.nodes.Count < 2)
        {
            Debug.Log("PRIMER if we");
            if (otherOptions.Count >= 1)
            {
                StructureNode backNode = node;
                StructureAnalyzer.Direccion backDir = currentDir;
                int DirCont = 0;
                do
                {
                    if (backNode.GetDir(GetOpositeDirection(backDir)) != null)
                    {
                        backNode = backNode.GetDir(GetOpositeDirection(backDir));
                        points.RemoveAt(points.Count - 1);
                        path.RemoveAt(path.Count - 1);
                    }
                    else
                    {
                        try
                        {
                            // When the index runs past the start of lastDirs the exception is
                            // caught: no direction is left to back up by, and the walk fails.
                            backDir = lastDirs[lastDirs.Count - 1 - DirCont];
                            DirCont++;
                        }
                        catch (System.Exception)
                        {
                            return false;
                        }
                    }

                } while (backNode != otherOptions[otherOptions.Count - 1]);
                // At the branch, the walk turns perpendicular to the direction it backed along. It
                // tries Up or Right first, then the opposite side.
                if (backNode.GetDir(GetPerpendicularDirection(backDir)) != null)
                {
                    Debug.Log("YEA1");
                    lastDirs.Add(backDir);
                    currentDir = GetPerpendicularDirection(backDir);
                    return CloseLoop(backNode);
                }
                else if (backNode.GetDir(GetOpositeDirection(GetPerpendicularDirection(backDir))) != null)
                {
                    Debug.Log("YEA2");
                    lastDirs.Add(backDir);
                    currentDir = GetOpositeDirection(GetPerpendicularDirection(backDir));
                    return CloseLoop(backNode);
                }
                else
                {
                    Debug.Log("JAJAJAJAJAJ");
                    return false;
                }
            }
            return false;
        }
        // IsCross returns true for any node with more than two neighbours, so this test is simply
        // three or more neighbours. A branch is recorded only on its first visit, together with
        // the direction it was entered in. If no next direction is found, that direction entry is
        // taken back off.
        if (IsCross(node) && node.nodes.Count >= 3)
        {
            bool isNew = true;
            foreach (var item in otherOptions)
            {
                if (item == node)
                {
                    isNew = false;
                }
            }
            if (isNew)
            {
                otherOptions.Add(node);
                lastDirs.Add(currentDir);
                Direccion nextDir = FindDirecctionPro(node, GetOpositeDirection(currentDir));
                if (nextDir != Direccion.none)
                {
                    currentDir = nextDir;
                } else
                {
                    lastDirs.RemoveAt(lastDirs.Count - 1);
                }
            }
        }
        // A node's centre is added when the walk leaves it along currentDir. A corner therefore
        // adds its point on the second call for that node, after the turn below.
        if (node.GetDir(currentDir) != null)
        {
            points.Add(new Vector2(node.atom.GetLocation().x + 0.5f, node.atom.GetLocation().y + 0.5f));
            path.Add(node);
            return CloseLoop(node.GetDir(currentDir));
        }
        else
        {
            // When blocked, the walk first returns to the last recorded direction. Otherwise it
            // records the current direction and looks for a new one, excluding the opposite of the
            // last recorded direction. It then re-enters the same node with the new direction.
            if (lastDirs.Count != 0)
            {
                if (node.GetDir(lastDirs[lastDirs.Count - 1]) != null)
                {
                    currentDir = lastDirs[lastDirs.Count - 1];
                }
                else
                {
                    if (currentDir != Direccion.none)
                    {
                        lastDirs.Add(currentDir);
                    }
                    currentDir = FindDirecctionPro(node, GetOpositeDirection(lastDirs[lastDirs.Count - 1]));
                    if (currentDir == Direccion.none)
                    {
                        return false;
                    }
                }
            }
            return CloseLoop(node);
        }
    }

    /// <summary>
    /// True for a node with exactly two neighbours that share an x or a y, which makes it a
    /// straight segment.
    /// </summary>
    bool IsLine(StructureNode node)
    {
        if (node.nodes.Count == 2)
        {
            if(node.nodes[0].atom.GetLocation().x == node.nodes[1].atom.GetLocation().x)
            {
                return true;
            }
            else if (node.nodes[0].atom.GetLocation().y == node.nodes[1].atom.GetLocation().y)
            {
                return true;
            }
            return false;
        }
        return false;
    }
    /// <summary>
    /// For two neighbours, true only when one is directly above or below the node and the other is
    /// beside it, which makes an L corner.
    /// </summary>
    bool IsCross(StructureNode node)
    {
        if (node.nodes.Count == 2)
        {
            if (node.nodes[0].atom.GetLocation().x == node.atom.GetLocation().x && node.nodes[1].atom.GetLocation().y == node.atom.GetLocation().y)
            {
                return true;
            }
            else if (node.nodes[1].atom.GetLocation().x == node.atom.GetLocation().x && node.nodes[0].atom.GetLocation().y == node.atom.GetLocation().y)
            {
                return true;
            }
            return false;
        } else if(node.nodes.Count > 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries Right, Up, Left, then Down, and skips the excluded direction. Returns none when no
    /// allowed neighbour exists.
    /// </summary>
    Direccion FindDirecction(StructureNode node, Direccion exclution)
    {
        if (node.GetRightNode() != null && exclution != Direccion.Right)
        {
            return Direccion.Right;
        }
        else if (node.GetTopNode() != null && exclution != Direccion.Up)
        {
            return Direccion.Up;
        }
        else if (node.GetLeftNode() != null && exclution != Direccion.Left)
        {
            return Direccion.Left;
        }
        else if (node.GetBottomNode() != null && exclution != Direccion.Down)
        {
            return Direccion.Down;
        }
        return Direccion.none;
    }
    /// <summary>
    /// The first non-none entry in lastDirs is the reference. At the first later entry
    /// perpendicular to it, the opposite of the reference is tried. Example: [none, Right, Up]
    /// tries Left. Only that first perpendicular entry is checked. After that it keeps currentDir
    /// if a neighbour lies that way, then falls back to FindDirecction.
    /// </summary>
    Direccion FindDirecctionPro(StructureNode node, Direccion exclution)
    {
        Direccion toSearch = Direccion.none;
        Direccion exPer = Direccion.none;
        foreach (var item in lastDirs)
        {
            if (item != Direccion.none && toSearch == Direccion.none)
            {
                toSearch = item;
            } else if (toSearch != Direccion.none && exPer == Direccion.none)
            {
                if (item == GetPerpendicularDirection(toSearch) || item == GetOpositeDirection(GetPerpendicularDirection(toSearch)))
                {
                    exPer = GetOpositeDirection(toSearch);
                    if (node.GetDir(exPer) != null)
                    {
                        return exPer;
                    }
                }
            }
        }
        if (node.GetDir(currentDir) != null)
        {
            return currentDir;
        }
        return FindDirecction(node, exclution);
    }
    Direccion GetOpositeDirection(Direccion direccion)
    {
        if (direccion == Direccion.Left)
        {
            return Direccion.Right;
        }
        else if (direccion == Direccion.Right)
        {
            return Direccion.Left;
        }
        else if (direccion == Direccion.Up)
        {
            return Direccion.Down;
        }
        else if (direccion == Direccion.Down)
        {
            return Direccion.Up;
        }
        return Direccion.none;
    }
    /// <summary>
    /// Always returns Up for horizontal input and Right for vertical input, so callers try the
    /// other side with GetOpositeDirection.
    /// </summary>
    Direccion GetPerpendicularDirection(Direccion direccion)
    {
        if (direccion == Direccion.Left || direccion == Direccion.Right)
        {
            return Direccion.Up;
        }
        else if (direccion == Direccion.Up || direccion == Direccion.Down)
        {
            return Direccion.Right;
        }
        return Direccion.none;
    }

    /// <summary>
    /// Picks the node nearest pos among nodes with at least two neighbours. Ties go to the later
    /// node in the list. Returns null for an empty list. If no node has two neighbours, nodes[0] is
    /// returned.
    /// </summary>
    public StructureNode ClosestNode(List<StructureNode> nodes, Vector2 pos)
    {
        if (nodes.Count >= 1)
        {
            StructureNode closest = nodes[0];
            foreach (var item in nodes)
            {
                if (Vector2.Distance(new Vector2(item.atom.GetLocation().x, item.atom.GetLocation().y), pos) 
                    <= Vector2.Distance(new Vector2(closest.atom.GetLocation().x, closest.atom.GetLocation().y), pos)
                    && item.nodes.Count >= 2)
                {
                    closest = item;
                }
            }
            return closest;
        }
        return null;
    }

    /// <summary>
    /// Lists the centre of every neighbour of every node, so a cell appears once per link to it. In
    /// an L of three walls, the corner appears twice.
    /// </summary>
    public List<Vector2> printNodes()
    {
        List<Vector2> nodesL = new List<Vector2>();
        foreach (var cen in nodes)
        {
            foreach (var item in cen.nodes)
            {
                nodesL.Add(new Vector2(item.atom.GetLocation().x + 0.5f, item.atom.GetLocation().y + 0.5f));
            }
        }
        return nodesL;
    }

    public bool CheckSurface(List<StructureNode> surface)
    {
        return true;
    }

    bool CheckSquare(List<StructureNode> square)
    {
        return true;
    }

    List<StructureNode> FindCorners(List<StructureNode> nodes)
    {
        return nodes;
    }

    public enum Direccion
    {
        Up,
        Down,
        Right,
        Left,
        none
    }
}
