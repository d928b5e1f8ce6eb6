using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host's room from an empty PlayerPrefs file in a folder of its own, with the
/// scripts' static state as at launch, and fails when a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly string folder = Directory.CreateTempSubdirectory("fox").FullName;

    /// <summary>The scripts' static fields as at launch; a collection is made anew empty.</summary>
    private static readonly Dictionary<FieldInfo, object> launchStatics = typeof(ParameterManager).Assembly.GetTypes()
        .Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => f.GetValue(null));

    protected string Prefs => Path.Combine(folder, "PlayerPrefs.txt");

    protected GameTest()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Launch();
    }

    /// <summary>Starts the game afresh on the same PlayerPrefs file, as a second run of the program.</summary>
    protected void Launch()
    {
        foreach (var field in launchStatics)
        {
            object value = field.Value;
            field.Key.SetValue(null, value == null || value is string || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType()));
        }
        AndroidNotification.pending.Clear();
        OneSignal.subscribed = true;
        StoreStandIn.LetPay(false);
        EngineLoop.Out = output;
        Scenes.Start(Prefs);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    protected static GameObject Find(string path) => EngineLoop.Find(path, true).First();

    protected static T Get<T>(string path) => Find(path).GetComponent<T>();

    protected static string Text(string path) => Get<UnityEngine.UI.Text>(path).text;

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public virtual void Dispose()
    {
        Assert.Empty(EngineLoop.Errors);
        Directory.Delete(folder, true);
    }
}
