using System.IO;
using UnityEngine;

/// <summary>Starts the host's player on a fresh data folder and types input lines into it.</summary>
static class Play
{
    public static void Start()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Application.persistentDataPath = dir;
        Program.Start();
    }

    public static void Type(params string[] lines)
    {
        foreach (string line in lines) Program.Step(line);
    }

    /// <summary>From the menu, Down then Return: a new game in CrazyJungle, a few frames in.</summary>
    public static void NewGame()
    {
        Start();
        Type("", "down", "", "return", "10");
    }
}
