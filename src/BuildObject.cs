/*
 * Inspector data for a buildable piece: kind flags, an RE value and tile assets. NaughtyAttributes
 * shows the door tiles only when isDoor is set and the wall tiles only when isWall is set.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Tilemaps;

public class BuildObject : MonoBehaviour
{
    public bool isFloor;
    public bool isWall;
    public bool isRoof;
    public bool isDoor;
    public int RE;

    [ShowIf("isDoor")]
    public RuleTile door;
    [ShowIf("isDoor")]
    public RuleTile marco;

    [HideIf("isDoor")]
    [Header("Sprites")]
    public Tile middle;

    [HideIf("isDoor")]
    public RuleTile ruleTile;

    [ShowIf("isWall")]
    public RuleTile wallUp;
    [ShowIf("isWall")]
    public RuleTile wallDown;
    [ShowIf("isWall")]
    public RuleTile wallBorder;
}
