using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

// The engine and the game keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test as a new run would: clean PlayerPrefs and the game's statics at their
/// defaults; the test then loads its scene and gives the example's commands.</summary>
public abstract class GameTest
{
    /// <summary>The game's statics as a new start of the program has them.</summary>
    static readonly (FieldInfo field, object value)[] defaults = typeof(PlayerData).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
    }

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        NewRun();
        Time.timeScale = 1f;
        Advertisement.result = ShowResult.Finished;
        Store.pays = false;
    }

    protected static void NewRun()
    {
        foreach (var (field, value) in defaults)
            field.SetValue(null, value);
        PlayerData.sv = new SaveData();
    }

    /// <summary>Gives the commands to the example and returns what it printed.</summary>
    protected static string Run(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (var command in commands)
                Program.Command(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();

    protected static string Text(string path) => Get<UnityEngine.UI.Text>(path).text;

    protected static float Fill(string path) => Get<UnityEngine.UI.Image>(path).fillAmount;

    protected static Vector3 Position(string path) => GameObject.Find(path).transform.position;
}
