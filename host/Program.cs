// The start: plays the part of Unity's player. It registers the scenes it can build, loads the first
// one and runs frames from typed input, printing Debug.Log lines and each change of an active UI Text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    // The game's input settings: which keys drive the named axes and buttons.
    static void InputSettings()
    {
        Input.axes["Horizontal"] = (new[] { "a", "left" }, new[] { "d", "right" });
        Input.axes["Vertical"] = (new[] { "s", "down" }, new[] { "w", "up" });
        Input.buttons["Submit"] = new[] { "return" };
        Input.buttons["Fire1"] = new[] { "mouse 0" };
        Input.buttons["A_Button"] = new[] { "space" };
        Input.buttons["B_Button"] = new[] { "x" };
        Input.buttons["X_Button"] = new[] { "e" };
        Input.buttons["Y_Button"] = new[] { "q" };
    }

    static Vector3? mouseAt;

    static readonly Dictionary<string, string> keyNames = new Dictionary<string, string>
    {
        { "shift", "left shift" }, { "enter", "return" }, { "esc", "escape" },
        { "click", "mouse 0" }, { "rightclick", "mouse 1" }, { "mouse0", "mouse 0" }, { "mouse1", "mouse 1" }
    };

    /// <summary>Starts the player: a clean engine, the game's scenes and input settings, and the first scene.</summary>
    public static void Start()
    {
        Engine.Reset();
        InputSettings();
        Scenes.Register();
        Engine.LoadScene("Tutorial");
    }

    /// <summary>One input line: the keys on it are held for its frames (a number on the line, default 1), then released.
    /// The digit keys are written alpha1 to alpha9, as Unity's KeyCode names them.</summary>
    public static void Step(string line)
    {
        var keys = new List<string>();
        int frames = 1;
        mouseAt = null;
        foreach (string word in line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string w = word.ToLowerInvariant();
            string[] pointer = word.Split(':');
            if (pointer.Length > 1) { Pointer(pointer); continue; }
            if (int.TryParse(w, out int n)) frames = n;
            else if (w.StartsWith("alpha")) keys.Add(w.Substring(5));
            else keys.Add(keyNames.TryGetValue(w, out string k) ? k : w);
        }
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            Input.Hold(keys);
            if (mouseAt.HasValue && Camera.main != null) Input.mousePosition = Camera.main.WorldToScreenPoint(mouseAt.Value);
            Engine.Frame();
        }
        Input.Hold(new string[0]);
    }

    // click:Name, rightclick:Name, point:Name and drag:From:To act on a UI object by its name, as the
    // EventSystem does with the pointer over it;
    // at:X:Y puts the mouse over the world point (X, Y) through the main camera, for the rest of the step.
    static void Pointer(string[] words)
    {
        if (words[0].ToLowerInvariant() == "at" && words.Length > 2)
        {
            mouseAt = new Vector3(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture), 0f);
            return;
        }
        // A name with spaces is typed with underscores in their place.
        GameObject target = GameObject.Find(words[1]) ?? GameObject.Find(words[1].Replace('_', ' '));
        if (target == null) { Console.WriteLine("(nothing named " + words[1] + ")"); return; }
        switch (words[0].ToLowerInvariant())
        {
            case "click": EventSystem.Click(target, PointerEventData.InputButton.Left); break;
            case "rightclick": EventSystem.Click(target, PointerEventData.InputButton.Right); break;
            case "point": EventSystem.Point(target); break;
            case "drag": if (words.Length > 2 && GameObject.Find(words[2]) != null) EventSystem.Drag(target, GameObject.Find(words[2])); break;
        }
    }

    static void Print(Text t) { Console.WriteLine("[" + t.name + "] " + t.text); }

    public static void Main(string[] args)
    {
        Text.textChanged += t => { if (!Engine.Building && t.gameObject.activeInHierarchy && t.gameObject.scene.name != null) Print(t); };
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("== " + scene.name);
            foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) if (t.text != "") Print(t);
        };
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Step(line);
    }
}
