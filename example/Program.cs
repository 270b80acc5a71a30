// The host's part: registers the scenes "Menu" and "Game", loads "Menu", then takes typed commands
// for buttons, touches and time, one a line, as Unity's player and a user would give them.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // Register has to run before the first LoadScene, because loading looks the name up in
        // Engine.scenes and only logs an error for a name that isn't there.
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    /// <summary>scene NAME | wait SECONDS | click PATH METHOD [ARG] | touch PATH TAG | show PATH;
    /// a path with spaces goes in quotes ("Main Camera"), # starts a comment.</summary>
    public static void Command(string line)
    {
        // The line is cut at its first #, even one inside quotes. Each quoted run or run of
        // non-spaces then becomes a word, with its quotes stripped; for example, show "Main
        // Camera" # view gives the two words show and Main Camera.
        var words = Regex.Matches(line.Split('#')[0], "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        if (words.Length == 0)
            return;
        try
        {
            switch (words[0])
            {
                // Each case checks the word count in its when clause, so a known command with the
                // wrong count falls to default and is reported as unknown.
                case "scene" when words.Length == 2:
                    SceneManager.LoadScene(words[1]);
                    // LoadScene logs its own error for an unregistered name, so this confirmation
                    // is printed only for a scene that exists.
                    if (Engine.scenes.ContainsKey(words[1]))
                        Console.WriteLine("scene " + words[1]);
                    break;
                case "wait" when words.Length == 2:
                    // The seconds become whole frames, so wait 1 runs 50 frames of 0.02 s. A
                    // number that doesn't parse throws and is reported.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    Console.WriteLine("waited " + words[1] + " s");
                    break;
                case "click" when words.Length == 3 || words.Length == 4:
                    Click(Find(words[1]), words[2], words.Skip(3).ToArray());
                    Console.WriteLine("clicked " + words[1] + " " + words[2]);
                    break;
                case "touch" when words.Length == 3:
                    var target = Find(words[1]);
                    // A fresh object, named and tagged with the given word, plays the one that
                    // touches. It is put at the target's position and stays in the scene
                    // afterwards. Its new Collider goes to OnTriggerEnter on each behaviour of the
                    // target that has one; if none has, an error is logged and the touched line
                    // still prints.
                    var body = new GameObject(words[2]) { tag = words[2] };
                    body.transform.position = target.transform.position;
                    target.SendMessage("OnTriggerEnter", body.AddComponent<Collider>());
                    Console.WriteLine(words[1] + " touched by " + words[2]);
                    break;
                case "show" when words.Length >= 2:
                    Show(Find(string.Join(" ", words.Skip(1))));
                    break;
                default:
                    Console.WriteLine("Error: unknown command: " + line.Trim());
                    break;
            }
        }
        catch (Exception e)
        {
            // A failure ends only this command, and the loop reads on. A method called through
            // reflection wraps what it throws in a TargetInvocationException, so the inner
            // exception's message is the one printed.
            Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
        }
    }

    static GameObject Find(string path) =>
        GameObject.Find(path) ?? throw new ArgumentException("no active object at " + path);

    /// <summary>What a UI button's OnClick does: the public method of the component that has it.</summary>
    static void Click(GameObject gameObject, string method, string[] args)
    {
        // Every argument is a string, so the method is looked up with exactly that many string
        // parameters: click X M picks M() and click X M 5 picks M(string). Only the first
        // component that has a match is called.
        var types = args.Select(a => typeof(string)).ToArray();
        foreach (var component in gameObject.GetComponents<Component>())
        {
            var found = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, types);
            if (found != null)
            {
                found.Invoke(component, args);
                return;
            }
        }
        throw new ArgumentException("no component of " + gameObject.name + " has a public method " + method + "(" + string.Join(", ", types.Select(t => t.Name)) + ")");
    }

    /// <summary>The object's state and position, then each component's public values.</summary>
    static void Show(GameObject gameObject)
    {
        Console.WriteLine(gameObject.name + " active " + gameObject.activeSelf + " at " + gameObject.transform.position);
        foreach (var component in gameObject.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // DeclaredOnly keeps only the members that the component's own class declares, so
            // inherited ones such as gameObject, transform and tag aren't listed.
            var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly;
            var values = component.GetType().GetFields(flags).Select(f => (f.Name, f.GetValue(f.IsStatic ? null : component)))
                .Concat(component.GetType().GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0)
                    .Select(p => (p.Name, p.GetValue(p.GetMethod.IsStatic ? null : component))))
                .Select(v => (v.Name, Value: Plain(v.Item2))).Where(v => v.Value != null);
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", values.Select(v => v.Name + " = " + v.Value)));
        }
    }

    /// <summary>
    /// Cases are tried in order, so a Component shows its object's name before the general Object
    /// case, and string and bool are caught before IConvertible. A null, an array or any other
    /// unlisted value gives null and is left off the line.
    /// </summary>
    static string Plain(object value) => value switch
    {
        Component component => component.gameObject.name,
        UnityEngine.Object obj => obj.name,
        IDictionary parameters => string.Join(" ", parameters.Keys.Cast<object>().Select(k => k + ":" + parameters[k])),
        string or bool or Enum or Vector3 or Quaternion => value.ToString(),
        IConvertible number => number.ToString(CultureInfo.InvariantCulture),
        _ => null,
    };
}
