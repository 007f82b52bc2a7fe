// Stand-in for the Unity engine: the application, screen, time, log, input, saved prefs, resources, and the
// frame loop that the host program runs (Engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingLevel = name;

        public static void Quit() => Engine.quit = true;

        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here so the host can resize the screen; in Unity these are read-only and the
        /// size changes through Screen.SetResolution.
        /// </summary>
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 480;
    }

    public static class Time
    {
        /// <summary>
        /// Every frame is exactly 0.02 s of game time, whereas Unity's deltaTime follows the real
        /// time between frames.
        /// </summary>
        public static float deltaTime => Engine.FrameStep;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public enum KeyCode
    {
        Escape
    }

    public struct Touch
    {
        public Vector2 deltaPosition;
    }

    /// <summary>Set by the host for one frame.</summary>
    public static class Input
    {
        internal static bool mouseDown, mouseUp, escape;

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// No touches are ever reported, as on a device without a touch screen.
        /// </summary>
        public static int touchCount => 0;

        /// <summary>
        /// Only the left button and Escape are reported, each for the single frame before EndFrame
        /// clears it; every other button or key reads false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
        public static Touch GetTouch(int index) => new Touch();
    }

    /// <summary>Kept in a text file of "key=value" lines, so values last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        internal static void Open(string file)
        {
            values = File.Exists(file)
                ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // The whole file is rewritten on every SetInt, whereas Unity writes prefs to disk on
            // PlayerPrefs.Save or when the application quits.
            File.WriteAllLines(Engine.prefsFile, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>A prefab registered by the host, else a file under the Resources folder: .txt, .png or .wav.</summary>
        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out GameObject prefab))
                return prefab;
            string file = Path.Combine(Engine.resourcesFolder, path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".txt"))
                return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            if (File.Exists(file + ".png"))
                return new Texture2D { name = name };
            if (File.Exists(file + ".wav"))
                return new AudioClip { name = name };
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    /// <summary>The host's side of the engine: scenes, prefabs, layers, input and the frame loop.</summary>
    public static class Engine
    {
        public const float FrameStep = 0.02f;

        internal sealed class Call
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public double due;
            public readonly float repeat;

            public Call(MonoBehaviour target, string method, double due, float repeat)
            {
                this.target = target;
                this.method = method;
                this.due = due;
                this.repeat = repeat;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingLevel;
        internal static string resourcesFolder;
        internal static string prefsFile;
        internal static string guiClick;

        public static double time { get; private set; }
        public static bool quit { get; internal set; }

        /// <summary>What the last frame's OnGUI drew: windows, labels and button captions.</summary>
        public static List<string> Drawn { get; } = new List<string>();

        /// <summary>Every live object of the scene and of those kept across loads.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        /// <summary>Starts afresh: every object goes, saved prefs are read from the file given.</summary>
        public static void Reset(string prefs, string resources)
        {
            foreach (GameObject o in objects)
                o.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            prefabs.Clear();
            scenes.Clear();
            pendingLevel = guiClick = null;
            quit = false;
            prefsFile = prefs;
            resourcesFolder = resources;
            PlayerPrefs.Open(prefs);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>The prefab leaves the scene; Resources.Load finds it under the path.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            objects.Remove(prefab);
            prefabs[path] = prefab;
        }

        public static void DeclareLayer(string name, int index) => layers[name] = index;

        public static void MouseDown(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.mouseDown = true;
        }

        public static void MouseUp() => Input.mouseUp = true;

        public static void Escape() => Input.escape = true;

        /// <summary>The IMGUI button of that caption reports a click in the next frame.</summary>
        public static void ClickGui(string caption) => guiClick = caption;

        internal static bool TakeGuiClick(string caption)
        {
            if (guiClick != caption)
                return false;
            guiClick = null;
            return true;
        }

        static bool Alive(MonoBehaviour b) => !b.gameObject.destroyed;

        static List<MonoBehaviour> Behaviours() => Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Start, Update, due Invokes, OnGUI, then the end of the frame; time moves on one step.</summary>
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started).ToList())
            {
                b.started = true;
                if (Alive(b))
                    b.Send("Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(Alive))
                b.Send("Update");
            foreach (Call call in invokes.Where(c => c.due <= time + 1e-6).OrderBy(c => c.due).ToList())
            {
                if (!invokes.Contains(call))
                    continue;
                if (call.repeat > 0)
                    call.due += call.repeat;
                else
                    invokes.Remove(call);
                if (Alive(call.target))
                    call.target.Send(call.method);
            }
            Drawn.Clear();
            foreach (MonoBehaviour b in Behaviours())
                b.Send("OnGUI");
            EndFrame();
        }

        static void EndFrame()
        {
            foreach (GameObject o in destroyQueue.ToList())
                DestroyNow(o);
            destroyQueue.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject o in Objects.Where(o => o.transform.parent == null && !o.keep).ToList())
                    DestroyNow(o);
                Application.loadedLevelName = level;
                // A level name that was never registered throws KeyNotFoundException here, whereas
                // Unity logs an error that the level cannot be loaded.
                scenes[level]();
            }
            Input.mouseDown = Input.mouseUp = Input.escape = false;
            guiClick = null;
            time += FrameStep;
        }

        static void DestroyNow(GameObject o)
        {
            foreach (GameObject g in o.Tree().ToList())
            {
                g.destroyed = true;
                objects.Remove(g);
                invokes.RemoveAll(c => ReferenceEquals(c.target.gameObject, g));
            }
            o.transform.SetParent(null, false);
        }
    }
}
