/*
 * Unity component carrying two separate public flags, buildable and not buildable, with no code
 * enforcing their relation.
 */
using UnityEngine;

public class BuildableZone : MonoBehaviour
{
    public bool buildableZone;
    public bool notBuildableZone;
}
