// A plain stand-in for the Unity engine's loop and services (not Unity itself): scenes that the
// host registers, frames of 0.02 s, invokes, coroutines and delayed destroys on game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: it registers scene builders and runs time.</summary>
    public static class Engine
    {
        public const float frame = 0.02f;
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static double time;
        internal static bool loading;

        internal class Routine
        {
            public MonoBehaviour owner;
            public string method;
            public float rate;
            public IEnumerator coroutine;
            public Object doomed;
            public double at;
        }

        /// <summary>Destroys every object, then builds the scene; OnEnable and Start follow once
        /// the whole scene is built, as when Unity loads a scene.</summary>
        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var gameObject in objects.ToArray())
                gameObject.destroyed = true;
            objects.Clear();
            routines.Clear();
            loading = true;
            // The scene is built at once inside this call, while Unity finishes a LoadScene in the
            // next frame. Awake is never called in this stub, while Unity calls it before
            // OnEnable.
            try { build(); } finally { loading = false; }
            var behaviours = Behaviours();
            foreach (var behaviour in behaviours)
                Call(behaviour, "OnEnable");
            foreach (var behaviour in behaviours)
                Tick(behaviour, null);
        }

        /// <summary>Runs that much game time in frames of 0.02 s.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--)
                Frame();
        }

        static void Frame()
        {
            if (Time.timeScale > 0f)
            {
                Time.deltaTime = frame;
                foreach (var behaviour in Behaviours())
                    Tick(behaviour, "FixedUpdate");
                // Bodies here move only by their velocity, with no gravity or collisions, and are
                // held at y ≥ 0. A Unity Rigidbody falls under gravity and collides.
                foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToArray())
                {
                    var position = body.transform.position + body.velocity * frame;
                    body.transform.position = new Vector3(position.x, Math.Max(position.y, 0f), position.z);
                }
            }
            Time.deltaTime = frame * Time.timeScale;
            foreach (var behaviour in Behaviours())
                Tick(behaviour, "Update");
            time += Time.deltaTime;
            foreach (var routine in routines.ToArray())
            {
                if (routine.at > time || !routines.Contains(routine))
                    continue;
                if (routine.doomed != null)
                {
                    routines.Remove(routine);
                    if (!routine.doomed.destroyed)
                        Object.DestroyNow(routine.doomed);
                }
                else if (routine.owner.gameObject.destroyed)
                    routines.Remove(routine);
                else if (routine.method != null)
                {
                    routine.at += routine.rate;
                    Call(routine.owner, routine.method);
                }
                else if (!routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else
                    Step(routine);
            }
        }

        internal static void Step(Routine routine)
        {
            if (!routine.coroutine.MoveNext())
                routines.Remove(routine);
            else
                routine.at = time + (routine.coroutine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        static MonoBehaviour[] Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        internal static void Enable(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
                Call(behaviour, "OnEnable");
            foreach (var child in gameObject.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Enable(child.gameObject);
        }

        /// <summary>Start once before a behaviour's first FixedUpdate or Update, then the method.</summary>
        static void Tick(MonoBehaviour behaviour, string method)
        {
            if (!behaviour.started && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            if (method != null)
                Call(behaviour, method);
        }

        /// <summary>Calls a method found by name, public or private, as Unity does.</summary>
        internal static void Call(MonoBehaviour behaviour, string method)
        {
            if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
                return;
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
        public override string ToString() => eulerAngles.ToString();
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Mathf
    {
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>
        /// The maximum is never returned here, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// This stub always gives LinuxPlayer, while Unity gives the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    /// <summary>Kept in a JSON file: the PLAYERPREFS environment variable, else PlayerPrefs.json.</summary>
    public static class PlayerPrefs
    {
        static readonly string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.json";
        static readonly Dictionary<string, string> values = File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        /// <summary>
        /// Each set writes the file at once, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        static void Set(string key, string value)
        {
            values[key] = value;
            Save();
        }

        static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(values));
    }

    /// <summary>Public fields to and from JSON, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written and read too, as System.Text.Json does, while Unity's
        /// JsonUtility takes fields only.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}
