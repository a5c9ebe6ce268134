using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new run of the game in this process: empty world, new settings file, the example's scenes.
/// </summary>
public static class World
{
    public static StringWriter Output;

    public static void Start(string culture = "en-US", params (string key, string value)[] saved)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        typeof(DontDestroyOnLoad).GetField("audioBegin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        foreach ((string key, string value) in saved) PlayerPrefs.SetString(key, value);
        typeof(GameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, Activator.CreateInstance(typeof(GameManager), true));
        Output = new StringWriter();
        Console.SetOut(Output);
        Program.Start();
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
        Assert.Empty(Engine.errors);
    }

    public static GameObject Find(string path) => Program.Find(path);

    public static T Get<T>(string path) => Program.Find(path).GetComponent<T>();

    public static string Text(string path) => Get<UnityEngine.UI.Text>(path).text;

    /// <summary>
    /// Through the intro screens to the main screen, then to a level by its button and start.
    /// </summary>
    public static void ToLevel(string level)
    {
        Run("wait 7", "click Canvas/main/" + level, "click Canvas/main/buttons/start_game", "wait 1");
    }

    /// <summary>
    /// A new run into the level, past its factoid and the ship's intro.
    /// </summary>
    public static GameUI Play(string level)
    {
        Start();
        ToLevel(level);
        Run("click HUD/factoid/play_bot", "click HUD/begin/play_bot", "wait 4.5");
        return GameManager.instance.gameUI;
    }

    /// <summary>
    /// Frames until the condition holds, at most the given seconds of game.
    /// </summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += Program.Frame) Engine.Step(Program.Frame);
        Assert.Empty(Engine.errors);
        return condition();
    }
}
