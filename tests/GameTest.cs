using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game's own scene afresh, with fresh PlayerPrefs, and acts as
/// the player does through the start's actions.</summary>
public abstract class GameTest
{
    protected static readonly string[] Level0Flight = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "level0.txt"))
        .Where(line => !line.StartsWith("show")).ToArray();

    protected GameTest()
    {
        Console.SetOut(TextWriter.Null);
        Console.SetError(TextWriter.Null);
        PlayerPrefs.Open(null);
        Start();
    }

    /// <summary>The game's start again, keeping PlayerPrefs.</summary>
    protected static void Start(Action beforePlay = null)
    {
        GameScene.Build();
        beforePlay?.Invoke();
        Host.Play();
        Host.Frame();
    }

    protected static string Do(params string[] lines)
    {
        string said = null;
        foreach (string line in lines)
            said = Player.Do(line);
        return said;
    }

    protected static GameObject Find(string name)
    {
        return Host.Find(name);
    }

    protected static string Text(string label)
    {
        return Find(label).GetComponent<UILabel>().text;
    }
}
