using System.IO;
using UnityEngine;

/// <summary>Starts the host's player on a fresh data folder and types input lines into it.</summary>
static class Play
{
    /// <summary>Starts the player, on the data folder of an earlier run when given one.</summary>
    public static void Start(string dir = null)
    {
        Application.persistentDataPath = dir ?? Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Program.Start();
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
}
