// A plain stand-in for the Unity engine's objects and components (not Unity itself): only the
// members that the game's scripts, the example host and the tests call, with Unity's meaning.
// Objects hold world positions without scale; a child moves with its parent, rotation aside.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object here still compares unequal to null, unlike in Unity, whose == reports a
    /// destroyed object as null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// With no delay, the object is gone at once, while Unity destroys it at the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0f)
                Engine.routines.Add(new Engine.Routine { doomed = obj, at = Engine.time + t });
            else
                DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            foreach (var child in gameObject.transform.children.ToArray())
                DestroyNow(child.gameObject);
            gameObject.transform.parent = null;
            Engine.objects.Remove(gameObject);
        }

        /// <summary>Clones the object's GameObject with its children and components, active, at
        /// the given place; fields that point into the clone's hierarchy point at the clone.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clone = Clone(source, null, map);
            foreach (var component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var copy))
                            field.SetValue(component, copy);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // The clone is always made active, even from an inactive original, while Unity's clone
            // keeps the original's active state. Awake isn't called either.
            clone.activeSelf = false;
            clone.SetActive(true);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag };
            clone.activeSelf = source.activeSelf;
            clone.transform.parent = parent;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.rotation = source.transform.rotation;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (var child in source.transform.children.ToArray())
                Clone(child.gameObject, clone.transform, map);
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy && !Engine.loading)
                Engine.Call(behaviour, "OnEnable");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && !Engine.loading)
                Engine.Enable(this);
        }

        /// <summary>Calls the method, public or private, on each MonoBehaviour of the object.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                    continue;
                received = true;
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Active objects only; "a/b/c" is a path through children.</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            foreach (var gameObject in Engine.objects.ToArray())
            {
                if (gameObject.name != parts[0] || !gameObject.activeInHierarchy)
                    continue;
                var transform = gameObject.transform;
                for (int i = 1; i < parts.Length && transform != null; i++)
                    transform = transform.children.Find(c => c.gameObject.name == parts[i] && c.gameObject.activeInHierarchy);
                if (transform != null)
                    return transform.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, at = Engine.time + time, rate = repeatRate });

        public bool IsInvoking(string methodName) => Engine.routines.Exists(r => r.owner == this && r.method == methodName);

        public void CancelInvoke() => Engine.routines.RemoveAll(r => r.owner == this && r.method != null);

        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            var running = new Engine.Routine { owner = this, coroutine = routine };
            Engine.routines.Add(running);
            Engine.Step(running);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true once set, while Unity's turns false when the clip ends; nothing is
        /// heard.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    /// <summary>Keeps the parameters that were set, so that they can be shown.</summary>
    public class Animator : Component
    {
        public Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// A trigger stays true until ResetTrigger is called, while Unity also clears it when a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;
    }
}
