// Drives the game as the start does: Game.Start loads a scene through the example's builder and
// Game.Do runs the start's typed commands; the tests read what the scene then holds.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Session
{
    public static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.True(Game.Do(line), line);
        }
    }

    public static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);
    public static GameObject Named(string name) => Host.Objects.FirstOrDefault(g => g.name == name);
    public static int Count(string name) => Host.Objects.Count(g => g.name == name);
    public static T Part<T>(string tag) where T : class => Tagged(tag).GetComponent<T>();
    public static string Hud => Part<Controller>("Player").uitext.text;
    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    /// <summary>Hooks the handgun 30 degrees right, then turns back to the enemy at 15 degrees.</summary>
    public static void ArmWithHandGun() => Play("wait 0.1", "mouse 7.5 0", "tap space", "wait 0.3", "mouse -3.75 0");

    public static void KillEnemy()
    {
        ArmWithHandGun();
        Play("tap mouse0", "wait 1");
    }

    /// <summary>Runs frames until the condition holds, for that long at most.</summary>
    public static void Until(System.Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Host.FrameLength && !condition(); i++)
        {
            Play("wait 0.02");
        }
        Assert.True(condition());
    }

    /// <summary>Every text that the reader shows, frame by frame, for that long.</summary>
    public static List<string> Watch(System.Func<string> read, float seconds)
    {
        var shown = new List<string>();
        for (int i = 0; i < seconds / Host.FrameLength; i++)
        {
            Play("wait 0.02");
            if (shown.Count == 0 || shown[shown.Count - 1] != read())
            {
                shown.Add(read());
            }
        }
        return shown;
    }

    /// <summary>A Block on a new object in the title scene, for Fungus commands.</summary>
    public static Fungus.Block NewBlock()
    {
        Game.Start("TitleScreen");
        Mark.log.Clear();
        return new GameObject("Flowchart").AddComponent<Fungus.Block>();
    }

    public static void Add<T>(Fungus.Block block, int indent, string name = null) where T : Fungus.Command, new()
    {
        T command = block.gameObject.AddComponent<T>();
        command.IndentLevel = indent;
        command.name = name;
        block.CommandList.Add(command);
    }

    /// <summary>A command that notes its name and goes on.</summary>
    public class Mark : Fungus.Command
    {
        public static readonly List<string> log = new List<string>();

        public override void OnEnter()
        {
            log.Add(name);
            Continue();
        }
    }
}
