/*
 * Each test instance restarts the game, and Run feeds command lines to it while capturing console
 * output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does and drives it with the example's typed lines.</summary>
public abstract class Play
{
    protected Play()
    {
        // Static menu flags outlive a test, so they are cleared before the game restarts.
        MainMenu.needClearProduction = MainMenu.needGoToNextWorld = MainMenu.loadedFromAnotherScene = false;
        Program.Start(null);
    }

    protected static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // The finally restores the console even when a command throws.
        try { foreach (string line in lines) Program.Execute(line); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static T Get<T>(string name) where T : Component { return Host.Named(name).GetComponent<T>(); }
    protected static bool Active(string name) { return Host.Named(name).activeInHierarchy; }
}
