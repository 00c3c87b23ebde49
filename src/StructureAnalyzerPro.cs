/*
 * Decides whether a start cell lies inside a closed room. It flood-fills in eight directions
 * across cells that have both floor and roof but no wall. Each round spreads every still-moving
 * cell into flood2, copies flood2 into flood, and recurses until nothing moves. The fill fails
 * early when a cell that cannot spread has an open cell beyond its last step. It finally requires
 * every reached non-wall cell to have a wall or a reached cell on all eight sides.
 */
using System.Collections.Generic;
using UnityEngine;

public class StructureAnalyzerPro
{
    /// <summary>
    /// The floor, roof and wall lists are taken from the structure once, in the constructor, and
    /// are scanned linearly on every lookup.
    /// </summary>
    Vector2Int startPoint;
    List<AtomStructure> floor;
    List<AtomStructure> roof;
    List<AtomStructure> walls;

    public List<Flood> flood;
    List<Flood> flood2;

    List<FloodDirections> directions;

    public StructureAnalyzerPro(Vector2Int startPoint, Estructura estructura)
    {
        this.startPoint = startPoint;
        this.floor = estructura.GetAllFloor();
        this.roof = estructura.GetAllRoof();
        this.walls = estructura.GetAllWalls();
        this.flood = new List<Flood>();
        flood.Add(new Flood(startPoint, false, FloodDirections.none));
        this.flood2 = new List<Flood>();
        flood2.Add(new Flood(startPoint, false, FloodDirections.none));
        directions = new List<FloodDirections>();
        directions.Add(FloodDirections.Up);
        directions.Add(FloodDirections.Down);
        directions.Add(FloodDirections.Right);
        directions.Add(FloodDirections.Left);
        directions.Add(FloodDirections.UpRight);
        directions.Add(FloodDirections.UpLeft);
        directions.Add(FloodDirections.DownRight);
        directions.Add(FloodDirections.DownLeft);
    }

    /// <summary>
    /// The loop walks flood while adding only to flood2, so the list being iterated never changes.
    /// flood is a copy of flood2's references, so SetStagnant on an item marks the same object in
    /// both lists. There is one recursion per round, so the depth grows with the distance filled.
    /// </summary>
    public bool FloodFill()
    {
        foreach (var item in flood)
        {
            if (!item.IsStagnant())
            {
                // Excluding the opposite of lastDir stops a cell from stepping straight back. For
                // the start cell, lastDir is none, so nothing is excluded.
                List<FloodDirections> canGo = CheckWhereFloodCanGo(item, GetOpositeDirection(item.lastDir));
                if (canGo.Count == 0)
                {
                    item.SetStagnant(true);
                    // The cell one step further in lastDir must be a wall or already flooded. For
                    // the start cell, lastDir none maps back to the start itself, which is
                    // flooded, so this check never fails there.
                    if (!IsThereATileInLocationOfType(GetLocation(item.GetLocation(), item.lastDir), AtomStructure.TypeOfAtom.wall) && !IsThereAlreadyFlood(GetLocation(item.GetLocation(), item.lastDir)))
                    {
                        return false;
                    }
                }
                foreach (var dir in canGo)
                {
                    flood2.Add(CreateFloodInDirection(item, dir));
                }
                item.SetStagnant(true);
            }
        }
        flood = new List<Flood>(flood2);
        bool anyMoving = false;
        foreach (var item in flood)
        {
            if (!item.IsStagnant())
            {
                anyMoving = true;
                break;
            }
        }
        if (anyMoving)
        {
            return FloodFill();
        } else
        {
            // Once the fill has stopped, every cell it reached must be bounded on each side by a
            // wall or by another reached cell; any other neighbour is an opening.
            foreach (var item in flood2)
            {
                // A reached wall (the start, when the player stands against a wall) is itself
                // part of the boundary.
                if (IsThereATileInLocationOfType(item.GetLocation(), AtomStructure.TypeOfAtom.wall))
                {
                    continue;
                }
                foreach (var dir in directions)
                {
                    if (!IsThereATileInLocationOfType(GetLocation(item.GetLocation(), dir), AtomStructure.TypeOfAtom.wall) && !IsThereAlreadyFlood(GetLocation(item.GetLocation(), dir)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Returns the directions whose neighbour passes CheckDirection. Down is also allowed when the
    /// cell below fails that test but a wall stands two cells below. Example: from (3,5) with a
    /// wall at (3,3), the fill steps into (3,4) whatever that cell holds.
    /// </summary>
    List<FloodDirections> CheckWhereFloodCanGo(Flood flood, FloodDirections exclution)
    {
        List<FloodDirections> newDirections = new List<FloodDirections>();
        foreach (var item in directions)
        {
            if (item != exclution)
            {
                //Mientras que no haya una wall o ya exista un flood en esa posicion ADD
                if (CheckDirection(GetLocation(flood.GetLocation(), item)))
                {
                    newDirections.Add(item);
                } else
                {
                    if(item == FloodDirections.Down)
                    {
                        if (IsThereATileInLocationOfType(new Vector2Int(flood.GetLocation().x, flood.GetLocation().y - 2), AtomStructure.TypeOfAtom.wall))
                        {
                            newDirections.Add(item);
                        }
                    }
                }
            }
        }
        return newDirections;
    }

    /// <summary>
    /// Atoms match only at z = 0, because locations are compared as Vector3Int(x, y, 0).
    /// </summary>
    bool IsThereATileInLocationOfType(Vector2Int location, AtomStructure.TypeOfAtom type)
    {
        switch (type)
        {
            case AtomStructure.TypeOfAtom.floor:
                foreach (var itemF in floor)
                {
                    if (itemF.GetLocation() == new Vector3Int(location.x, location.y, 0))
                    {
                        return true;
                    }
                }
                break;
            case AtomStructure.TypeOfAtom.roof:
                foreach (var itemR in roof)
                {
                    if (itemR.GetLocation() == new Vector3Int(location.x, location.y, 0))
                    {
                        return true;
                    }
                }
                break;
            case AtomStructure.TypeOfAtom.wall:
                foreach (var itemW in walls)
                {
                    if (itemW.GetLocation() == new Vector3Int(location.x, location.y, 0))
                    {
                        return true;
                    }
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Checks both lists because, during a round, new cells exist only in flood2 until it is copied
    /// into flood.
    /// </summary>
    bool IsThereAlreadyFlood(Vector2Int location)
    {
        foreach (Flood flood in flood2)
        {
            if (flood.GetLocation() == location)
            {
                return true;
            }
        }
        foreach (Flood flood in flood)
        {
            if (flood.GetLocation() == location)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A cell is open only if it has floor and roof, has no wall, and is not yet flooded.
    /// </summary>
    bool CheckDirection(Vector2Int location)
    {
        //Si es piso
        if (IsThereATileInLocationOfType(location, AtomStructure.TypeOfAtom.floor))
        {
            //Si es techo
            if (IsThereATileInLocationOfType(location, AtomStructure.TypeOfAtom.roof))
            {
                //No es pared y no hay ningun flood en esa posicion
                if (!IsThereATileInLocationOfType(location, AtomStructure.TypeOfAtom.wall) && !IsThereAlreadyFlood(location))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// y grows upward, and diagonals change both coordinates. none returns the location unchanged.
    /// </summary>
    Vector2Int GetLocation(Vector2Int location, FloodDirections direction)
    {
        switch (direction)
        {
            case FloodDirections.Up:
                return new Vector2Int(location.x, location.y + 1);
            case FloodDirections.Down:
                return new Vector2Int(location.x, location.y - 1);
            case FloodDirections.Right:
                return new Vector2Int(location.x + 1, location.y);
            case FloodDirections.Left:
                return new Vector2Int(location.x - 1, location.y);
            case FloodDirections.UpRight:
                return new Vector2Int(location.x + 1, location.y + 1);
            case FloodDirections.UpLeft:
                return new Vector2Int(location.x - 1, location.y + 1);
            case FloodDirections.DownRight:
                return new Vector2Int(location.x + 1, location.y - 1);
            case FloodDirections.DownLeft:
                return new Vector2Int(location.x - 1, location.y - 1);
        }
        return location;
    }

    FloodDirections GetOpositeDirection(FloodDirections dir)
    {
        switch (dir)
        {
            case FloodDirections.Left:
                return FloodDirections.Right;
            case FloodDirections.Right:
                return FloodDirections.Left;
            case FloodDirections.Up:
                return FloodDirections.Down;
            case FloodDirections.Down:
                return FloodDirections.Up;
            case FloodDirections.UpLeft:
                return FloodDirections.DownRight;
            case FloodDirections.UpRight:
                return FloodDirections.DownLeft;
            case FloodDirections.DownRight:
                return FloodDirections.UpLeft;
            case FloodDirections.DownLeft:
                return FloodDirections.UpRight;
        }
        return FloodDirections.none;
    }

    /// <summary>
    /// New cells start as moving and remember the step that created them, which the next round uses
    /// for its exclusion.
    /// </summary>
    Flood CreateFloodInDirection(Flood flood, FloodDirections direction)
    {
        return new Flood(GetLocation(flood.GetLocation(), direction), false, direction);
    }

    public enum FloodDirections
    {
        Up,
        Down,
        Right,
        Left,
        UpRight,
        UpLeft,
        DownRight,
        DownLeft,
        none
    }
}
