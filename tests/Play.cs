using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does, with a PlayerPrefs file of its own, and keeps what it prints.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();
    protected readonly StringWriter printed = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        File.Delete(prefs);
        Console.SetOut(printed);
        Host.Start(prefs);
    }

    protected string Do(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands)
            screen = Host.Do(command);
        return screen;
    }

    /// <summary>Saves the values and starts the program again, as a later run would find them.</summary>
    protected void Saved(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        Host.Start(prefs);
    }

    protected static ManagerGame Game => ManagerGame.GetInstance();

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
