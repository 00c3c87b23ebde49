/*
 * A name paired with a tilemap Tile, serializable for Unity's inspector.
 */
using UnityEngine.Tilemaps;

[System.Serializable]
public class TilesReferences
{
    public string name;
    public Tile tile;
}
