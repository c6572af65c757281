// Stand-in for the Unity engine: only the members that src/, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public struct Vector2 { public float x, y; }
    public struct Vector3 { public float x, y, z; }
    public struct Touch { public Vector2 position; }

    public class GameObject
    {
        public string name;
        public string tag;
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new();
        public GameObject(string name, Transform parent = null)
        {
            this.name = name;
            (transform = AddComponent<Transform>()).parent = parent;
            Engine.Objects.Add(this);
        }
        public T AddComponent<T>() where T : Component, new()
        {
            components.Add(new T { gameObject = this });
            return (T)components[^1];
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only flips the flag: unlike Unity, no OnEnable or OnDisable runs here.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public static T FindObjectOfType<T>() => Engine.Components<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeSelf);
        /// <summary>
        /// A method that no component has is skipped silently, unlike Unity, whose SendMessage logs
        /// an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value) => components.ForEach(c => Engine.Call(c, methodName, value));
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Transform Find(string name) => Engine.Objects.FirstOrDefault(o => o.transform.parent == this && o.name == name)?.transform;
    }

    public class Behaviour : Component { public bool enabled = true; }
    public class Rigidbody : Component { public bool isKinematic; }
    public class Collider : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        public void Invoke(string methodName, float time) => Engine.Invokes.Add((Time.time + time, this, methodName));
    }

    public static class Time { public static float time, deltaTime; }
    public static class Screen { public static int height = 1080; }

    public static class Input
    {
        public static bool anyKeyDown;
        public static int mouseButtonDown = -1;
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool GetMouseButtonDown(int button) => button == mouseButtonDown;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new();
        static T Get<T>(string key, T defaultValue) => prefs.GetValueOrDefault(key) is T found ? found : defaultValue;
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Engine
    {
        public static List<GameObject> Objects = new();
        internal static List<(float due, MonoBehaviour target, string method)> Invokes = new();

        public static void Frame(float deltaTime)
        {
            Time.time += Time.deltaTime = deltaTime;
            foreach (var b in Components<MonoBehaviour>()) if (!b.awake) { b.awake = true; Call(b, "Awake"); }
            foreach (var b in Components<MonoBehaviour>()) if (b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (var b in Components<MonoBehaviour>()) if (b.enabled && b.started) Call(b, "Update");
            foreach (var due in Invokes.Where(i => i.due <= Time.time).ToList()) { Invokes.Remove(due); Call(due.target, due.method); }
            Input.anyKeyDown = false;
            Input.mouseButtonDown = -1;
            Input.touches = new Touch[0];
        }

        /// <summary>
        /// Only each object's own flag counts, so a child under an inactive parent still updates,
        /// unlike Unity, which goes by activeInHierarchy.
        /// </summary>
        internal static List<T> Components<T>() => Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        internal static void Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new();
        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        public static List<(string name, Action build)> scenes = new();
        static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(int buildIndex)
        {
            // The new scene is built at once within this call, unlike Unity, where LoadScene
            // completes on the next frame.
            Engine.Objects.Clear();
            Engine.Invokes.Clear();
            active = new Scene(scenes[buildIndex].name, buildIndex);
            scenes[buildIndex].build();
        }
    }
}
