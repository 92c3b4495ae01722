// Test helper: starts the game as a fresh launch on the example's scene (static fields as at
// process start, a save folder of the test's own) and reads the engine stand-in's trace.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static Dictionary<FieldInfo, object> statics;
    public static string SaveFolder;

    public static string NewFolder() => Directory.CreateTempSubdirectory("game-tests").FullName;

    // A new process: the game's statics as they first were, then the scene loaded and one frame run.
    public static void Launch(int seed = 1, string folder = null)
    {
        var fields = typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.IsGenericTypeDefinition);
        statics ??= fields.ToDictionary(f => f, f => f.GetValue(null));
        foreach (var s in statics) s.Key.SetValue(null, s.Value);
        AudioListener.pause = false;
        Engine.QuitRequested = false;
        Screen.dpi = 440f;
        Application.persistentDataPath = SaveFolder = folder ?? NewFolder();
        Engine.Output = null;
        Engine.TraceLog.Clear();
        UnityEngine.Random.InitState(seed);
        Engine.SceneBuilder = Scene.Build;
        Engine.LoadScene();
        Engine.Frame();
    }

    public static void Do(params string[] actions)
    {
        foreach (string a in actions) Actions.Do(a);
    }

    public static GameObject Find(string name) => Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    public static T Get<T>(string name) => Actions.Find(name).GetComponent<T>();

    // The trace lines without their time stamps.
    public static List<string> Trace => Engine.TraceLog.Select(l => l.Substring(l.IndexOf(']') + 2)).ToList();
    public static bool Heard(string what) => Trace.Contains(what);
    public static int Count(string what) => Trace.Count(l => l == what);
    public static void ClearTrace() => Engine.TraceLog.Clear();
    // The game times at which a trace line appeared.
    public static List<double> Times(string what) => Engine.TraceLog.Where(l => l.EndsWith("] " + what))
        .Select(l => double.Parse(l.Substring(1, l.IndexOf(']') - 1), System.Globalization.CultureInfo.InvariantCulture)).ToList();
    public static double Now => Time.time;
    public static T[] All<T>(string name) where T : Component => Engine.AllObjects().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>()).ToArray();
    // Whether the condition holds at some frame within the next seconds.
    public static bool Sometime(Func<bool> condition, float seconds)
    {
        for (int n = (int)(seconds / Engine.FrameStep); n > 0; n--)
        {
            Engine.Frame();
            if (condition()) return true;
        }
        return false;
    }
    public static void TouchAt(Vector3 world) => Actions.Do(FormattableString.Invariant($"touch {world.x} {world.y}"));
}
