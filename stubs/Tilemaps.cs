// Stand-in for the Unity engine (not Unity's code): grids and tilemaps, written from how the game's scripts
// call them and from the engine's documented behaviour. A Tilemap holds tiles by cell on the Grid it sits
// on (cell size 1 unless set) and maps cells to world positions through its transform; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Tilemaps;

namespace UnityEngine
{
    /// <summary>Maps cells to positions: a cell's local corner is cell * (cellSize + cellGap), then the transform applies.</summary>
    public class GridLayout : Behaviour
    {
        public Vector3 cellSize { get { return LayoutCellSize; } }
        public Vector3 cellGap { get { return LayoutCellGap; } }

        internal virtual Vector3 LayoutCellSize { get { return new Vector3(1f, 1f, 0f); } }
        internal virtual Vector3 LayoutCellGap { get { return Vector3.zero; } }

        Vector3 Step { get { return LayoutCellSize + LayoutCellGap; } }

        /// <summary>The world position of the cell's corner.</summary>
        public Vector3 CellToWorld(Vector3Int cellPosition)
        {
            Vector3 s = Step;
            return transform.TransformPoint(new Vector3(cellPosition.x * s.x, cellPosition.y * s.y, cellPosition.z * s.z));
        }

        /// <summary>The world position of the cell's centre.</summary>
        public Vector3 GetCellCenterWorld(Vector3Int position)
        {
            Vector3 s = Step;
            return transform.TransformPoint(new Vector3((position.x + 0.5f) * s.x, (position.y + 0.5f) * s.y, (position.z + 0.5f) * s.z));
        }

        /// <summary>The cell holding a world position: each local coordinate divided by the step and floored.
        /// An axis with no size (z on a 2D grid) keeps the floored coordinate itself.</summary>
        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            Vector3 local = transform.InverseTransformPoint(worldPosition), s = Step;
            return new Vector3Int(ToCell(local.x, s.x), ToCell(local.y, s.y), ToCell(local.z, s.z));
        }
        static int ToCell(float v, float step) { return (int)Math.Floor(step != 0f ? v / step : v); }
    }

    public class Grid : GridLayout
    {
        Vector3 size = new Vector3(1f, 1f, 0f), gap = Vector3.zero;

        public new Vector3 cellSize { get { return size; } set { size = value; } }
        public new Vector3 cellGap { get { return gap; } set { gap = value; } }

        internal override Vector3 LayoutCellSize { get { return size; } }
        internal override Vector3 LayoutCellGap { get { return gap; } }
    }

    /// <summary>The rule tile of the 2D Tilemap Extras package (namespace UnityEngine): here a tile with a name.</summary>
    public class RuleTile : TileBase { }
}

namespace UnityEngine.Tilemaps
{
    public abstract class TileBase : ScriptableObject { }

    public class Tile : TileBase
    {
        public Sprite sprite { get; set; }
        /// <summary>The colour a cell takes when this tile is placed.</summary>
        public Color color { get; set; } = Color.white;
    }

    public class Tilemap : GridLayout
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();
        readonly Dictionary<Vector3Int, Color> colors = new Dictionary<Vector3Int, Color>();
        Vector3Int boundsOrigin, boundsSize;

        /// <summary>Tint of the whole map.</summary>
        public Color color { get; set; } = Color.white;

        /// <summary>The Grid on this object or the nearest parent, or null.</summary>
        public Grid layoutGrid { get { return GetComponentInParent<Grid>(); } }

        internal override Vector3 LayoutCellSize { get { Grid g = layoutGrid; return g != null ? g.cellSize : new Vector3(1f, 1f, 0f); } }
        internal override Vector3 LayoutCellGap { get { Grid g = layoutGrid; return g != null ? g.cellGap : Vector3.zero; } }

        /// <summary>The tile in a cell, or null for an empty cell.</summary>
        public TileBase GetTile(Vector3Int position)
        {
            return tiles.TryGetValue(position, out TileBase t) && t != null ? t : null;
        }
        public T GetTile<T>(Vector3Int position) where T : TileBase { return GetTile(position) as T; }
        public bool HasTile(Vector3Int position) { return GetTile(position) != null; }
        internal List<Vector3Int> Cells() { return tiles.Where(t => t.Value != null).Select(t => t.Key).ToList(); }

        /// <summary>Places a tile (null empties the cell). A newly placed tile gives the cell its colour; the bounds grow to hold it.</summary>
        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null)
            {
                tiles.Remove(position);
                colors.Remove(position);
                return;
            }
            if (tiles.TryGetValue(position, out TileBase old) && ReferenceEquals(old, tile)) return;
            tiles[position] = tile;
            colors[position] = tile is Tile t ? t.color : Color.white;
            Grow(position);
        }

        /// <summary>The cells' bounds: they grow as tiles are placed and shrink only through CompressBounds.</summary>
        public BoundsInt cellBounds { get { return new BoundsInt(boundsOrigin, boundsSize); } }

        /// <summary>Shrinks the bounds to the cells that hold tiles.</summary>
        public void CompressBounds()
        {
            boundsOrigin = Vector3Int.zero;
            boundsSize = Vector3Int.zero;
            foreach (Vector3Int cell in tiles.Keys) Grow(cell);
        }

        public void ClearAllTiles()
        {
            tiles.Clear();
            colors.Clear();
            boundsOrigin = Vector3Int.zero;
            boundsSize = Vector3Int.zero;
        }

        /// <summary>A cell's colour; white for a cell without its own.</summary>
        public Color GetColor(Vector3Int position)
        {
            return colors.TryGetValue(position, out Color c) ? c : Color.white;
        }
        /// <summary>Colours a cell that holds a tile; an empty cell is left alone.</summary>
        public void SetColor(Vector3Int position, Color color)
        {
            if (tiles.ContainsKey(position)) colors[position] = color;
        }

        void Grow(Vector3Int cell)
        {
            if (boundsSize.x == 0 || boundsSize.y == 0 || boundsSize.z == 0)
            {
                boundsOrigin = cell;
                boundsSize = Vector3Int.one;
                return;
            }
            Vector3Int lo = Vector3Int.Min(boundsOrigin, cell);
            Vector3Int hi = Vector3Int.Max(boundsOrigin + boundsSize, cell + Vector3Int.one);
            boundsOrigin = lo;
            boundsSize = hi - lo;
        }
    }

    /// <summary>Draws nothing; its sorting values are the Renderer's.</summary>
    public class TilemapRenderer : Renderer { }
}
