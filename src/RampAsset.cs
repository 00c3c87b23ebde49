using UnityEngine;

/// <summary>
/// CreateAssetMenu lets this ramp asset be created from the editor's Create menu.
/// </summary>
[CreateAssetMenu]
public class RampAsset : ScriptableObject
{

    public bool up;
    public Gradient gradient = new Gradient();     //The gradient to be rendered into the ramp texture.
    public int size = 16;                         //Export texture size.
    public bool overwriteExisting = true;          //If the exported texture asset already exists, we can choose to overwrite it instead of creating a new asset.
}
