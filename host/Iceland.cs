// The second area, Iceland, joined to CrazyJungle by a door each way, and by a door east to the
// obsidian island that a villager's mission asks the player to find.
using UnityEngine;

public static partial class Scenes
{
    static void BuildIceland()
    {
        Area(60, new Vector3(100, 100, 0), new BoundsInt(110, 80, 0, 10, 10, 1));
        IceEagleInArea(new Vector3(92, 100, 0));
        Door("A CrazyJungle", new Vector3(100, 95, 0), new Vector2(4, 2), 2, "CrazyJungle", 1, new Vector3(100, 99, 0));
        Door("A ObsidianIsland", new Vector3(116, 100, 0), new Vector2(2, 4), 4, "ObsidianIsland", 1, new Vector3(113, 100, 0));
        IcelandVillagers();
        IcelandEffects();
        IcelandAnimals();
    }

    static void BuildObsidianIsland()
    {
        Area(60, new Vector3(20, 20, 0), new BoundsInt(30, 0, 0, 10, 10, 1));
        Door("A Iceland", new Vector3(16, 20, 0), new Vector2(2, 4), 1, "Iceland", 4, new Vector3(19, 20, 0));
    }
}
