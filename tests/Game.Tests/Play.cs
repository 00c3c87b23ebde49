using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Starts the host's player on a fresh data folder and types input lines into it.</summary>
static class Play
{
    /// <summary>Starts the player with the tutorial completed, on the data folder of an earlier run when given one:
    /// the tutorial's first frame sends it on to the menu.</summary>
    public static void Start(string dir = null)
    {
        FreshStatics();
        Application.persistentDataPath = dir ?? Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        PlayerPrefs.SetString("tutorial", "completado");
        Program.Start();
        Type("");
    }

    // A run is a new process, whose scripts' static flags and singletons start as declared: they are
    // taken before the first run, and put back before each.
    static System.Collections.Generic.Dictionary<System.Reflection.FieldInfo, object> statics;
    static void FreshStatics()
    {
        if (statics == null)
            statics = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly && (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType)))
                .ToDictionary(f => f, f => f.GetValue(null));
        foreach (var field in statics) field.Key.SetValue(null, field.Value);
    }

    public static void Type(params string[] lines)
    {
        foreach (string line in lines) Program.Step(line);
    }

    /// <summary>How many of an item the inventory holds.</summary>
    public static int Held(string item)
    {
        int i = GameManager.instance.itemsHeld.IndexOf(item);
        return i < 0 ? 0 : GameManager.instance.numberOfItems[i];
    }

    /// <summary>From the menu, Down then Return: a new game in CrazyJungle, a few frames in.</summary>
    public static void NewGame()
    {
        Start();
        Type("", "down", "", "return", "10");
    }

    /// <summary>Walks with the movement keys, a frame at a time, across and then up or down, until the player stands near (x, y),
    /// or until something has held the player on the way for 2 s (120 frames).</summary>
    public static void WalkTo(float x, float y)
    {
        Transform player = PlayerController.instance.transform;
        Walk(() => player.position.x, x, "d", "a");
        Walk(() => player.position.y, y, "w", "s");
        Type("10");
    }
    static void Walk(System.Func<float> at, float to, string more, string less)
    {
        for (int i = 0, held = 0; i < 2000 && held < 120 && System.Math.Abs(at() - to) > 0.2f; i++)
        {
            float was = at();
            Type(was < to ? more : less);
            held = at() == was ? held + 1 : 0;
        }
    }

    static void Place(string slot, params (int x, int y)[] cells)
    {
        Type(slot, "");
        foreach (var (x, y) in cells) Type("at:" + x + ".5:" + y + ".5 click", "");
    }

    /// <summary>Round to the door of BuildRoom's room from below, against it, Q opens it, and in, two cells above it.</summary>
    public static void EnterRoom()
    {
        WalkTo(393, 409);
        WalkTo(397.5f, 409);
        Type("w 60", "q", "5", "w 14", "5");
    }

    /// <summary>In building mode, a room on the plot: floor x 396-398 by y 412-415, walled round,
    /// its two inner cells roofed, and a door in the bottom wall. RE 49.</summary>
    public static void BuildRoom()
    {
        foreach (string piece in new[] { "Piso de Madera", "Pared de Madera", "Techo de Madera", "Puerta de Madera" })
            GameManager.instance.AddItem(piece, 20);
        Type("m", "5");
        Place("alpha1", Enumerable.Range(396, 3).SelectMany(x => Enumerable.Range(412, 4).Select(y => (x, y))).ToArray());
        Place("alpha2", (396, 412), (396, 413), (396, 414), (396, 415), (398, 412), (398, 413), (398, 414), (398, 415), (397, 412), (397, 415));
        Place("alpha3", (397, 413), (397, 414));
        Place("alpha4", (397, 412));
    }
}
