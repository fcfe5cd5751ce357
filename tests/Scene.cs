using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using Achievements;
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
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => File.Delete(path);
    }

    public static void Load(string level)
    {
        Scenes.Register();
        Engine.quit = false;
        Input.Hold("Fire1", false);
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

    public static void Near(Vector3 expected, Vector3 actual, float within = 0.05f)
    {
        Assert.True((expected - actual).magnitude < within, "expected " + expected + ", was " + actual);
    }

    /// <summary>As a new start of the game: statistics read again, achievement lists rebuilt from them.</summary>
    public static void NextStart()
    {
        Statistics.Load();
        // The runtime runs a static constructor once; here it is run again as a plain method.
        RuntimeHelpers.RunClassConstructor(typeof(AchievementSystem).TypeHandle);
        var rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, typeof(AchievementSystem), true);
        ILGenerator il = rerun.GetILGenerator();
        il.Emit(OpCodes.Call, typeof(AchievementSystem).TypeInitializer);
        il.Emit(OpCodes.Ret);
        rerun.Invoke(null, null);
    }

    /// <summary>As a first start: zeroed statistics saved, then read again.</summary>
    public static void FreshStart()
    {
        Statistics.Reset();
        NextStart();
    }

    public static T Private<T>(Type type, string field)
    {
        return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }
}
