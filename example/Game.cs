// The start: does the engine's host part for src/. It boots the build list on TitleScreen with
// the scene builder of Scenes.cs, reads one command a line from standard input and runs frames,
// and prints what the screen shows as it changes: the scene loaded, each change of a UI text,
// and the objects that appear and go, with the real time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    static string scene;
    static readonly Dictionary<Text, string> texts = new Dictionary<Text, string>();
    static List<GameObject> seen = new List<GameObject>();

    static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start("TitleScreen");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Do(line))
            {
                Say("cannot read: " + line);
            }
        }
    }

    public static void Start(string first)
    {
        scene = null;
        Host.Boot(Scenes.BuildList, Scenes.Build, first);
        Report();
    }

    /// <summary>
    /// One command: scene NAME; down, up or tap KEY (space, mouse0, mouse1, r, escape); mouse DX DY
    /// (one frame); move H V; wait SECONDS; click METHOD (a ChangeLevel button); show. Blank lines
    /// and lines that start with # are passed over. False for a line it can't read.
    /// </summary>
    public static bool Do(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", word.Skip(1));
        bool key = Enum.TryParse(rest, true, out KeyCode code) && !char.IsDigit(rest[0]);
        float[] n = word.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        bool numbers = !n.Any(float.IsNaN);
        switch (word.Length == 0 || word[0].StartsWith("#") ? "" : word[0])
        {
            case "":
                return true;
            case "scene" when Scenes.BuildList.Contains(rest):
                SceneManager.LoadScene(rest);
                Frames(1);
                return true;
            case "down" when key:
                Host.Hold(code);
                return Frames(1);
            case "up" when key:
                Host.Release(code);
                return Frames(1);
            case "tap" when key:
                Host.Hold(code);
                Frames(1);
                Host.Release(code);
                return Frames(1);
            case "mouse" when numbers && n.Length == 2:
                Host.SetAxis("Mouse X", n[0]);
                Host.SetAxis("Mouse Y", n[1]);
                Frames(1);
                Host.SetAxis("Mouse X", 0);
                Host.SetAxis("Mouse Y", 0);
                return true;
            case "move" when numbers && n.Length == 2:
                Host.SetAxis("Horizontal", n[0]);
                Host.SetAxis("Vertical", n[1]);
                return true;
            case "wait" when numbers && n.Length == 1:
                return Frames((int)MathF.Round(n[0] / Host.FrameLength));
            case "click":
                ChangeLevel menu = Host.Objects.Select(g => g.GetComponent<ChangeLevel>()).FirstOrDefault(c => c != null);
                var method = typeof(ChangeLevel).GetMethod(rest);
                if (menu == null || method == null)
                {
                    return false;
                }
                method.Invoke(menu, null);
                return Frames(1);
            case "show":
                foreach (GameObject g in Host.Objects)
                {
                    Say($"  {g.name} [{g.tag}] {g.transform.position}");
                }
                return true;
        }
        return false;
    }

    static bool Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
            Report();
        }
        return true;
    }

    static void Report()
    {
        // A load ends every object of the scene before, the same scene's too.
        if (SceneManager.GetActiveScene().name != scene || seen.Count > 0 && seen.All(g => g == null))
        {
            scene = SceneManager.GetActiveScene().name;
            texts.Clear();
            seen = Host.Objects.ToList();
            Say("scene " + scene);
        }
        foreach (GameObject g in Host.Objects)
        {
            Text text = g.GetComponent<Text>();
            if (text != null && (texts.TryGetValue(text, out string was) ? was : "") != text.text)
            {
                texts[text] = text.text;
                Say($"{g.name}: \"{text.text}\"");
            }
        }
        foreach (GameObject g in Host.Objects.Except(seen))
        {
            Say($"+ {g.name} at {g.transform.position}");
        }
        foreach (GameObject g in seen.Except(Host.Objects))
        {
            Say($"- {g.name}");
        }
        seen = Host.Objects.ToList();
    }

    static void Say(string what)
    {
        Console.WriteLine($"{Host.RealTime,7:F2}s  {what}");
    }
}
