// The second area, Iceland, joined to CrazyJungle by a door each way.
using UnityEngine;

public static partial class Scenes
{
    static void BuildIceland()
    {
        Area(60, new Vector3(100, 100, 0), new BoundsInt(110, 80, 0, 10, 10, 1));
        IceEagleInArea(new Vector3(92, 100, 0));
        Door("A CrazyJungle", new Vector3(100, 95, 0), new Vector2(4, 2), 2, "CrazyJungle", 1, new Vector3(100, 99, 0));
        IcelandVillagers();
        IcelandEffects();
        IcelandAnimals();
    }
}
