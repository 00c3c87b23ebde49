/*
 * Holds one wind attack's settings, set only in the constructor and read back by StormIA. These
 * are the spawn position, the z rotation in degrees for the wind object, and the key the PressBar
 * expects.
 */
using UnityEngine;
public class WindAttackData
{

    private Vector2 position;
    private float zRotation;
    private KeyCode key;

    public WindAttackData(Vector2 position,float zRotation, KeyCode key)
    {
        this.position = position;
        this.zRotation = zRotation;
        this.key = key;   
    }

    public Vector2 GetPosition()
    {
        return position;
    }
    public float GetRotation()
    {
        return zRotation;
    }

    public KeyCode GetKey()
    {
        return key;
    }
}
