// Stand-in for the Unity engine: not Unity, only the members that src/ calls, kept to the rules of
// shared/GAPS.md, and the calls a host needs to run frames and pass on one tap or key a frame (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        /// <summary>
        /// Unlike Unity, which delays destruction until after the current frame's updates, this
        /// stub marks the object destroyed at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) { GameObject.all.Remove(g); g.components.ForEach(c => c.destroyed = true); }
            if (obj) obj.destroyed = true;
        }
        // No level load destroys anything here, so every object stays.
        public static void DontDestroyOnLoad(Object target) { }
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a || b ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 position;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine)
        {
            if (Engine.Resume(routine)) Engine.coroutines.Add(routine);
        }
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public static void print(object message) => Debug.Log(message);
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool activeSelf = true;
        public int layer;
        public Transform transform { get; }

        public GameObject()
        {
            transform = new Transform { gameObject = this };
            all.Add(this);
        }
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Awaken(c);
            return c;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        // As in the engine, the scripts of an object that is inactive when they are added wake when it
        // turns active: a host sets their Inspector values in between.
        public void SetActive(bool value)
        {
            // Unlike Unity, turning active here sends only Awake, once per script, and never
            // OnEnable; turning inactive sends no OnDisable.
            activeSelf = value;
            if (value) components.ToList().ForEach(Awaken);
        }
        static void Awaken(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Engine.Send(b, "Awake"); }
        }
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var c in components.ToList())
                received |= Engine.Send(c, methodName, value);
            // Unlike Unity, where a message with no receiver is logged as an error, this stub logs
            // it as a plain line.
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class TextAsset : Object { public string text; }

    // The image fills pixelInset on the screen (the scripts set a zero scale).
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Texture texture;
        public Rect GetScreenRect() => pixelInset;
        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
    }

    public class GUIStyleState { public Texture2D background; }
    public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }

    public static class GUI
    {
        // GUI rects count y from the top of the screen.
        public static bool Button(Rect position, string text, GUIStyle style) =>
            Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the box.
        /// </summary>
        public static void Box(Rect position, string text, GUIStyle style) { }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable values in this stub; in Unity they are read-only and follow
        /// the device's screen.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static Vector3? tap;
        internal static KeyCode? key;
        public static bool GetMouseButtonUp(int button) => button == 0 && tap != null;
        public static Vector3 mousePosition => tap ?? Vector3.zero;
        public static bool GetKeyDown(KeyCode k) => key == k;
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static bool hasQuit { get; private set; }
        /// <summary>
        /// Unlike Unity, this stub loads no scene and destroys no objects; the live scripts keep
        /// running and each gets OnLevelWasLoaded with index 0.
        /// </summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("LoadLevel " + name);
            foreach (var b in Engine.Live()) Engine.Send(b, "OnLevelWasLoaded", 0);
        }
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        /// <summary>
        /// Unlike Unity, this stub only sets hasQuit; the host then stops reading commands.
        /// </summary>
        public static void Quit()
        {
            hasQuit = true;
            Debug.Log("Application.Quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Unlike Unity, where PlayerPrefs persists between runs, this stub keeps the values in
        /// memory only, so each process starts empty.
        /// </summary>
        static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void SetString(string key, string value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? v : "";
    }

    public static class Resources
    {
        /// <summary>
        /// Unlike Unity, this stub reads any file named path plus an extension from a Resources
        /// folder beside the binary, and returns its text as a TextAsset whatever its type.
        /// </summary>
        public static Object Load(string path)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
        }
    }

    // Fetches in its constructor; the coroutine that yields it resumes in the next frame.
    public class WWW
    {
        public string error, text;
        public Texture2D texture;
        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) text = File.ReadAllText(uri.LocalPath);
                else using (var http = new HttpClient())
                    text = new StreamReader(http.Send(new HttpRequestMessage(HttpMethod.Get, uri)).EnsureSuccessStatusCode().Content.ReadAsStream()).ReadToEnd();
                texture = new Texture2D();
            }
            catch (Exception e) { error = e.Message; }
        }
    }

    // Finds the class by its Java name among the loaded types, as the engine's bridge finds it on the device.
    public class AndroidJavaClass
    {
        readonly Type type;
        public AndroidJavaClass(string className)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
        }
        public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args)
        {
            var m = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static)
                ?? throw new MissingMethodException("java.lang.NoSuchMethodError: " + methodName);
            return (T)m.Invoke(null, args);
        }
    }

    // What a host calls to run the scene: one frame at a time, with one tap or key for the next frame.
    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal static List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)>();

        internal static IEnumerable<MonoBehaviour> Live() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        // Calls the method of that name, private too, where the object has one; logs what it throws.
        internal static bool Send(object target, string name, object value = null)
        {
            var m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try
            {
                var result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        internal static bool Resume(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); return false; }
        }

        public static void Tap(float x, float y) { Input.tap = new Vector3(x, y, 0); Frame(); }
        public static void Key(KeyCode key) { Input.key = key; Frame(); }

        public static void Wait(float seconds)
        {
            for (var end = Time.time + seconds; Time.time < end && !Application.hasQuit;) Frame();
        }

        public static void Frame()
        {
            var resuming = coroutines.ToList();
            foreach (var b in Live().Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            // Unlike Unity, which calls OnGUI after Update and the coroutines, and at least twice
            // a frame, this stub calls OnGUI once, before Update.
            foreach (var b in Live()) if (b.enabled && b) Send(b, "OnGUI");
            foreach (var b in Live()) if (b.enabled && b) Send(b, "Update");
            foreach (var routine in resuming)
                if (!Resume(routine)) coroutines.Remove(routine);
            foreach (var due in invokes.Where(i => i.Item3 <= Time.time).ToList())
            {
                invokes.Remove(due);
                Send(due.Item1, due.Item2);
            }
            Time.time += frameTime;
            Input.tap = null;
            Input.key = null;
        }
    }
}
