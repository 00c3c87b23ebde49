/*
 * Pairs a tilemap cell with the ore tile to place there, as kept in a mine's list.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

[System.Serializable]
public class mineralesClass
{
    [SerializeField]
    public Vector3Int position;
    public Tile tile;
    public mineralesClass(Vector3Int position, Tile tile)
    {
        this.position = position;
        this.tile = tile;
    }
}
