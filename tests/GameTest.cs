using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using SimpleJSON;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch of the game: the game's statics back at their initial
/// values, an empty scene and a save folder of its own.
/// </summary>
public abstract class GameTest
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    static readonly Dictionary<FieldInfo, object> initialValues = new Dictionary<FieldInfo, object>();

    static GameTest()
    {
        foreach (Type type in typeof(PlayerScript).Assembly.GetTypes())
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly) initialValues[field] = field.GetValue(null);
            }
        }
    }

    protected GameTest()
    {
        foreach (KeyValuePair<FieldInfo, object> initial in initialValues) initial.Key.SetValue(null, initial.Value);
        Host.Reset(saveFolder);
    }

    protected JSONNode Saved(string file) => JSON.Parse(File.ReadAllText(Path.Combine(saveFolder, file + ".json")));

    /// <summary>
    /// Runs the action with the system's language set by the culture, then puts it back.
    /// </summary>
    protected static void InCulture(string culture, Action action)
    {
        CultureInfo before = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        try
        {
            action();
        }
        finally
        {
            CultureInfo.CurrentCulture = before;
        }
    }

    protected static void Frames(int count, float seconds = 0.02f)
    {
        for (int i = 0; i < count; i++) Host.Frame(seconds);
    }
}
