// Stand-in for the Unity engine, not Unity itself: only the members that the scripts in src/ and
// the host's part call. Engine.Frame runs one frame of the player loop; there is no physics,
// rendering, hierarchy or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        /// <summary>
        /// Exact comparison here; Unity's == also counts nearly equal vectors as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
    }

    public class Transform
    {
        public Vector3 position { get; set; }

        public void Translate(Vector3 translation)
        {
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
        }
    }

    public class GameObject
    {
        internal static List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public string name;
        public string tag;
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag is accepted here and an unmatched one gives an empty array; Unity throws for
            // a tag missing from its tag list.
            return scene.Where(go => go.activeSelf && go.tag == tag).ToArray();
        }

        /// <summary>
        /// A message that no script handles is skipped silently here, while Unity by default logs
        /// an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                behaviour.Call(methodName, value);
        }

        internal IEnumerable<MonoBehaviour> behaviours { get { return components.OfType<MonoBehaviour>(); } }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        readonly List<(string methodName, float time, float repeatRate)> invokes = new List<(string, float, float)>();

        public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time, 0)); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0)
                throw new ArgumentException("Invoke repeat rate has to be larger than zero");
            invokes.Add((methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke() { invokes.Clear(); }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }

        // Calls the invokes that are due by Time.time until none is left due.
        internal void RunInvokes()
        {
            while (true)
            {
                int next = invokes.FindIndex(i => i.time <= Time.time);
                if (next < 0)
                    return;
                var due = invokes[next];
                invokes.RemoveAt(next);
                if (due.repeatRate > 0)
                    invokes.Add((due.methodName, due.time + due.repeatRate, due.repeatRate));
                Call(due.methodName);
            }
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set; in Unity it turns false when the sound ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
    }

    public class Collider2D : Component { }

    public enum TouchPhase { Began, Moved }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static KeyCode keyDown;
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are held only in memory for this process; Unity stores PlayerPrefs on disk
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }
        public static event Action quitting;

        // Scenes are not written: loading one records its name and unloads the current objects.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            // The objects are gone at once here; Unity completes a load on the next frame.
            GameObject.scene.Clear();
        }

        /// <summary>
        /// Only raises quitting and returns, so the process goes on; a Unity player closes.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }
    }

    // Not a Unity class: the host's part of the player loop.
    public static class Engine
    {
        // Runs one frame: Start once on each script of an active object, Update on the scripts of
        // active objects, then the invokes that are due.
        public static void Frame(float deltaTime, KeyCode key = KeyCode.None, params Touch[] touches)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.keyDown = key;
            Input.touches = touches;
            MonoBehaviour[] behaviours = GameObject.scene.SelectMany(go => go.behaviours).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.started && behaviour.gameObject.activeSelf)
                    behaviour.Call("Update");
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.RunInvokes();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
