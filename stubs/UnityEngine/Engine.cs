// Stand-in for the Unity engine (UnityEngine), not Unity itself: the frame loop, messages, invokes,
// coroutines, destruction, copies and scene loads, with time, input, screen, application and
// player preferences. Engine is the small surface through which the host (player/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Timed { public MonoBehaviour owner; public string method; public double at; }
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public double until; public long frame; }

        public const float Frame = 1f / 60;
        public static TextWriter output = Console.Out;
        public static (string name, Action build)[] scenes = { };
        public static Action<string> loaded = n => { };
        public static bool quit;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Timed> invokes = new List<Timed>();
        static List<Routine> routines = new List<Routine>();
        static List<(Object o, double at)> doomed = new List<(Object, double)>();
        internal static long serials, frames;
        internal static double time, levelStart;
        static bool loading;
        static int pending = -1;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // The game's own static fields as a fresh start has them, taken before any script runs.
        static readonly (FieldInfo field, object value)[] statics = typeof(Engine).Assembly.GetTypes()
            .Where(t => t.Namespace != "UnityEngine" && !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .Select(f => (f, f.GetValue(null))).ToArray();

        // A fresh start, as a new run of the game has it.
        public static void Reset(int? seed)
        {
            foreach (var (field, value) in statics) field.SetValue(null, value);
            objects.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear();
            time = levelStart = 0;
            frames = 0;
            quit = false;
            pending = -1;
            Time.timeScale = 1;
            Screen.width = 640;
            Screen.height = 1136;
            PlayerPrefs.ints.Clear();
            Input.held.Clear();
            Input.touchCount = 0;
            Random.source = seed == null ? new System.Random() : new System.Random(seed.Value);
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));
        }

        // Awake once, when the object is first live, enabled or not; then OnEnable while enabled.
        internal static void Enabled(Behaviour b)
        {
            if (loading || b.gameObject.prefab || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awake) { b.awake = true; Call(b, "Awake"); }
            if (b.on && !b.enableSent)
            {
                b.enableSent = true;
                Call(b, "OnEnable");
            }
        }

        // Deactivating an object also stops the coroutines of its behaviours.
        internal static void Disabled(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy) routines.RemoveAll(r => r.owner == b);
            if (!b.enableSent || (b.on && b.gameObject.activeInHierarchy)) return;
            b.enableSent = false;
            Call(b, "OnDisable");
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        // Calls a message method with as many of the values as it takes; an IEnumerator it returns runs
        // as a coroutine. An exception is logged and the game goes on, as in Unity.
        internal static bool Call(Behaviour b, string name, params object[] values)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return false;
            var args = m.GetParameters().Select((p, i) => Convert(i < values.Length ? values[i] : null, p.ParameterType)).ToArray();
            try
            {
                if (m.Invoke(b, args) is IEnumerator steps && b is MonoBehaviour owner)
                {
                    var r = new Routine { owner = owner, steps = steps };
                    if (Advance(r)) routines.Add(r);
                }
            }
            catch (TargetInvocationException e) { Log(e.InnerException); }
            return true;
        }

        static object Convert(object v, Type type)
        {
            if (v == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            return type.IsInstanceOfType(v) ? v : System.Convert.ChangeType(v, type);
        }

        static void Log(Exception e)
        {
            // Only the exception's type, message and first stack line are written, as a plain line
            // to output; Unity logs the full trace as an error.
            Debug.Log(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        // Messages reach every behaviour of an active object, enabled or not.
        internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            if (!go.activeInHierarchy) return;
            bool received = false;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                received |= Call(b, name, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + name + " has no receiver!");
        }

        static bool Advance(Routine r)
        {
            r.frame = frames;
            try
            {
                if (!r.steps.MoveNext()) return false;
            }
            catch (Exception e) { Log(e); return false; }
            r.until = r.steps.Current is WaitForSeconds w ? time + w.seconds : 0;
            return true;
        }

        internal static void Later(Object o, float t) { doomed.Add((o, time + t)); }

        internal static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var g in Tree(go).ToArray())
                {
                    foreach (var c in g.components.ToArray()) Kill(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParent(null);
                return;
            }
            if (o is Behaviour b && b.enableSent)
            {
                b.enableSent = false;
                Call(b, "OnDisable");
            }
            o.destroyed = true;
            if (o is Component c2 && !(o is Transform)) c2.gameObject.components.Remove(c2);
        }

        // A copy of the object and its children: public fields of scripts and all fields of engine
        // components are copied, with references into the copied tree pointed at the copies.
        internal static GameObject Clone(GameObject source, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
            {
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).on = b.on;
                for (var t = pair.Key.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || t.Namespace == "UnityEngine"))
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            }
            copy.name = source.name + "(Clone)";
            if (position != null) copy.transform.position = position.Value;
            if (rotation != null) copy.transform.rotation = rotation.Value;
            foreach (var b in Tree(copy).SelectMany(g => g.components.OfType<Behaviour>()).ToArray()) Enabled(b);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            go.transform.SetParent(parent);
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = made;
                go.Attach(made);
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return v != null && map.TryGetValue(v, out var mapped) ? mapped : v;
        }

        internal static void Request(int index, object label = null)
        {
            if (index >= 0 && index < scenes.Length) pending = index;
            else Debug.Log("Level '" + (label ?? index) + "' couldn't be loaded because it has not been added to the build settings.");
        }
        internal static void Request(string name) { Request(Array.FindIndex(scenes, s => s.name == name), name); }

        // Every object not kept goes, the scene is built, then its behaviours are enabled.
        public static void Load(int index)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) Kill(g);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            levelStart = time;
            long before = serials;
            loading = true;
            scenes[index].build();
            loading = false;
            foreach (var b in behaviours.Where(b => b.gameObject.serial > before).ToArray()) Enabled(b);
            loaded(scenes[index].name);
        }

        // One frame: Start for new behaviours, Update, invokes, coroutines, LateUpdate, camera
        // effects, then destruction and any scene load at its end.
        public static void Step()
        {
            // deltaTime is always 1/60 s times timeScale, and time advances by the same amount at
            // the end of each Step, whatever real time passed; in Unity, both follow the measured
            // frame time, and unscaledDeltaTime does too.
            Time.deltaTime = Frame * Time.timeScale;
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Each("Update");
            foreach (var t in invokes.ToArray())
            {
                if (t.at > time) continue;
                invokes.Remove(t);
                if (!t.owner.destroyed) Call(t.owner, t.method);
            }
            foreach (var r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.frame == frames || time < r.until) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || !Advance(r)) routines.Remove(r);
            }
            Each("LateUpdate");
            foreach (var cam in behaviours.OfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray())
                foreach (var b in cam.gameObject.components.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToArray())
                    Call(b, "OnRenderImage", cam.source, cam.destination);
            foreach (var d in doomed.ToArray())
            {
                if (d.at > time) continue;
                doomed.Remove(d);
                Kill(d.o);
            }
            behaviours.RemoveAll(b => b.destroyed);
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                Load(index);
            }
            Input.down.Clear();
            Input.up.Clear();
            frames++;
            time += Frame * Time.timeScale;
        }

        static void Each(string name)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, name);
        }

        internal static void Quit()
        {
            foreach (var b in behaviours.ToArray()) Call(b, "OnApplicationQuit");
            quit = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale { get; set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get { return Engine.Frame; } }
        public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelStart); } }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get; internal set; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        // Host only: input for the next frame.
        internal static void Press(KeyCode key) { held.Add(key); down.Add(key); }
        internal static void Release(KeyCode key) { held.Remove(key); up.Add(key); }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        /// <summary>
        /// The fullscreen argument is ignored and the size changes at once; Unity applies
        /// fullscreen and takes the new size at a later frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }
        /// <summary>
        /// Always false here; Unity gives true when running in the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static void LoadLevel(string name) { Engine.Request(name); }
        public static void LoadLevel(int index) { Engine.Request(index); }
        /// <summary>
        /// The same as LoadLevel here: nothing is returned and the scene is built whole at the end
        /// of the Step; Unity's form returns an AsyncOperation.
        /// </summary>
        public static void LoadLevelAsync(string name) { Engine.Request(name); }
        public static void LoadLevelAsync(int index) { Engine.Request(index); }
        public static void Quit() { Engine.Quit(); }
        /// <summary>
        /// Only logs the address; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open " + url); }

        // There is no picture to take: the file is a blank PNG of the screen's size.
        public static void CaptureScreenshot(string file)
        {
            var rows = new MemoryStream();
            using (var z = new ZLibStream(rows, CompressionLevel.Fastest, true))
                z.Write(new byte[Screen.height * (1 + Screen.width * 3)]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            foreach (int v in new[] { Screen.width, Screen.height }) header.Write(BitConverter.GetBytes(v).Reverse().ToArray());
            header.Write(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", rows.ToArray());
            Chunk(png, "IEND", new byte[0]);
            File.WriteAllBytes(file, png.ToArray());
        }
        static void Chunk(Stream png, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            png.Write(BitConverter.GetBytes(data.Length).Reverse().ToArray());
            png.Write(body);
            png.Write(BitConverter.GetBytes(~crc).Reverse().ToArray());
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
        public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.output.WriteLine(message); }
        /// <summary>
        /// Draws nothing here; Unity draws the line in the editor's scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
