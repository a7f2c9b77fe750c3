using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: no scene, cleared PlayerPrefs and GameConstants, and the
/// console captured so that what the game prints can be read.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Scenes.Register();
        EngineHost.Reset();
        foreach (FieldInfo field in typeof(GameConstants).GetFields(BindingFlags.Public | BindingFlags.Static))
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        GameConstants.TotalLevels = 16;
        GameConstants.splash = true;
        GamePlayManager.instance = null;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>What the game printed so far.</summary>
    protected string Printed { get { return output.ToString(); } }

    /// <summary>Loads a scene, then runs the host's commands; returns what they show.</summary>
    protected static string Play(string scene, params string[] commands)
    {
        EngineHost.LoadScene(scene);
        return Run(commands);
    }

    protected static string Run(params string[] commands)
    {
        string shown = "";
        foreach (string command in commands) shown += Host.Run(command);
        return shown;
    }

    protected static GameObject Find(string name) { return EngineHost.Find(name); }

    protected static bool Active(string name) { return Find(name).activeInHierarchy; }

    protected static int Coins { get { return PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0); } }
}
