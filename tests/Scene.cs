using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Statistics, AchievementSystem and PlayerPrefs are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a level as the example builds it and drives it as the example's commands do.
/// </summary>
public static class Scene
{
    [ModuleInitializer]
    internal static void UseOwnPlayerPrefs()
    {
        string path = Path.Combine(Path.GetTempPath(), "tests-playerprefs-" + Environment.ProcessId + ".txt");
        File.Delete(path);
        Environment.SetEnvironmentVariable("PLAYERPREFS", path);
    }

    public static void Load(string level)
    {
        Scenes.Register();
        Engine.quit = false;
        Engine.LoadLevel(level);
    }

    public static void Frames(int count) { Engine.Frames(count); }

    /// <summary>Holds the button or key for one frame, then lets it go for one.</summary>
    public static void Tap(string name)
    {
        Input.Hold(name, true);
        Frames(1);
        Input.Hold(name, false);
        Frames(1);
    }

    /// <summary>The scene object of that name, active or not.</summary>
    public static GameObject Find(string name)
    {
        return Resources.FindObjectsOfTypeAll<Transform>().First(t => t.name == name).gameObject;
    }

    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    public static string Text(string label) { return Get<UILabel>(label).text; }

    public static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }
}
