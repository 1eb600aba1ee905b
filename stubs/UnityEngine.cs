// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which cannot run here. It keeps a
// scene of game objects and runs their scripts as the engine does (Awake, Start, Update, coroutines,
// Invoke), loads Resources from the folder beside the program and keeps PlayerPrefs in a file. There
// is no renderer and no sound device: sounds and the activity indicator are written to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Runs the scene: one call runs a frame, one clears the scene.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> Coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> Invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<string> Screenshots = new List<string>();
        internal static int FrameCount;

        public static void Frame(float step)
        {
            FrameCount++;
            Time.deltaTime = step;
            Time.time += step;
            var running = Coroutines.ToList();
            var scripts = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var s in scripts.Where(s => !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            foreach (var s in scripts) Call(s, "Update");
            foreach (var c in running)
            {
                // Here a coroutine stops only when its owner is destroyed or the routine ends or
                // throws, and whatever it yields it resumes next frame; Unity also stops it when
                // the owner's object is deactivated, and waits out a WaitForSeconds or an
                // AsyncOperation.
                if (c.owner == null || !Step(c.routine)) Coroutines.Remove(c);
            }
            foreach (var i in Invokes.Where(i => i.at <= Time.time).ToList())
            {
                Invokes.Remove(i);
                if (i.owner != null) Call(i.owner, i.method);
            }
            foreach (var path in Screenshots)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
            }
            Screenshots.Clear();
        }

        /// <summary>Destroys every object, so that the next scene starts empty and PlayerPrefs are read anew.</summary>
        public static void Clear()
        {
            foreach (var o in Objects.ToList()) Object.Destroy(o);
            Coroutines.Clear();
            Invokes.Clear();
            PlayerPrefs.prefs = null;
            Time.time = 0;
        }

        internal static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }

        /// <summary>Calls a script's method by name, on its own type first, then its bases, as the engine does.</summary>
        internal static void Call(MonoBehaviour script, string name)
        {
            for (var type = script.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null) continue;
                try
                {
                    method.Invoke(script, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException);
                }
                return;
            }
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// This stub also returns components on inactive objects, which Unity's FindObjectOfType
        /// leaves out.
        /// </summary>
        public static Object FindObjectOfType(Type type) =>
            Engine.Objects.SelectMany(o => o.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public static void Destroy(Object obj)
        {
            // Destroy acts at once here, where Unity waits until the end of the frame; destroying
            // a game object here also leaves its children in the scene, while Unity destroys them
            // with it.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                Engine.Objects.Remove(go);
                foreach (var c in go.components) c.destroyed = true;
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (Engine.Step(routine)) Engine.Coroutines.Add((this, routine));
        }

        public void Invoke(string methodName, float time) => Engine.Invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.Invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            // Awake runs here even on an inactive object; Unity waits until the object is
            // activated.
            if (component is MonoBehaviour script) Engine.Call(script, "Awake");
            return component;
        }
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public Vector3 eulerAngles;
        readonly List<Transform> children = new List<Transform>();

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Adds to each Euler angle and never wraps, so z can pass 360; Unity turns the rotation in
        /// local space and reports eulerAngles between 0 and 360.
        /// </summary>
        public void Rotate(Vector3 angles) =>
            eulerAngles = new Vector3(eulerAngles.x + angles.x, eulerAngles.y + angles.y, eulerAngles.z + angles.z);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        float until = float.NegativeInfinity;

        public bool isPlaying => Time.time < until;

        public void Play()
        {
            if (clip == null) return;
            until = loop ? float.PositiveInfinity : Time.time + clip.length;
            Console.WriteLine($"[sound] {name} plays {clip.name}{(loop ? " looping" : "")}");
        }

        public void Stop()
        {
            until = float.NegativeInfinity;
            Console.WriteLine($"[sound] {name} stops");
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip");
                return;
            }
            until = Math.Max(until, Time.time + oneShot.length);
            Console.WriteLine($"[sound] {name} plays {oneShot.name} once");
        }
    }

    /// <summary>Loads from the Resources folder beside the program: a .wav is an AudioClip, a .png a Sprite.</summary>
    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            var dir = Path.Combine(Root, Path.GetDirectoryName(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : LoadFile(file);
        }

        static Object LoadFile(string file)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                    return new Sprite { name = name };
                case ".wav":
                    // The "data" chunk's size divided by the format's bytes a second.
                    var bytes = File.ReadAllBytes(file);
                    int byteRate = 0;
                    for (int at = 12; at + 8 <= bytes.Length; at += 8 + BitConverter.ToInt32(bytes, at + 4))
                    {
                        var id = System.Text.Encoding.ASCII.GetString(bytes, at, 4);
                        if (id == "fmt ") byteRate = BitConverter.ToInt32(bytes, at + 16);
                        if (id == "data") return new AudioClip { name = name, length = (float)BitConverter.ToInt32(bytes, at + 4) / byteRate };
                    }
                    return null;
                default:
                    return null;
            }
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object =>
            new ResourceRequest { asset = Load(path) as T, frame = Engine.FrameCount };

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => f).Select(LoadFile).Where(systemTypeInstance.IsInstanceOfType).ToArray();
        }
    }

    /// <summary>Done at the next frame.</summary>
    public class ResourceRequest
    {
        internal int frame;
        public Object asset { get; internal set; }
        public bool isDone => Engine.FrameCount > frame;
    }

    /// <summary>Kept in memory; Save writes them to persistentDataPath, from where the next run reads them.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        public static void SetString(string key, string value) => Prefs[key] = value;
        public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;

        /// <summary>
        /// Prefs reach the disk only through Save here; Unity also writes them when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }

    public static class Application
    {
        /// <summary>A folder for this user; a test may point it elsewhere.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityPlayer");
        public static string version = "";

        /// <summary>Writes a blank PNG to persistentDataPath/filename at the end of the frame.</summary>
        public static void CaptureScreenshot(string filename) => Engine.Screenshots.Add(Path.Combine(persistentDataPath, filename));
    }

    public enum AndroidActivityIndicatorStyle { Small }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Console.WriteLine("[indicator] style " + style);
        public static void StartActivityIndicator() => Console.WriteLine("[indicator] start");
        public static void StopActivityIndicator() => Console.WriteLine("[indicator] stop");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
