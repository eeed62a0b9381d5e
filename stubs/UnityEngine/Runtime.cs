// Stand-in for the engine's runtime services (UnityEngine): cloning, coroutines, time, scene
// loading, resources, saved preferences and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Instantiate: clones a hierarchy with its components' serialized fields, pointing references inside it at the clone.</summary>
    internal static class Cloner
    {
        public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            var made = new List<GameObject>();
            bool was = Host.BuildingAsset;
            Host.BuildingAsset = true;
            GameObject root;
            try { root = CloneObject(src, null, map, made); }
            finally { Host.BuildingAsset = was; }
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            root.name = src.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (!was) { foreach (GameObject g in made) g.isAsset = false; Host.Arrived(made); }
            Object result;
            return map.TryGetValue(original, out result) ? result : root;
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
        {
            GameObject go = new GameObject(src.name);
            made.Add(go);
            map[src] = go;
            go.tag = src.tag; go.layer = src.layer;
            go.SetActiveFlag(src.active);
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
            foreach (Component c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AddComponentInternal(n);
                map[c] = n;
            }
            foreach (Transform child in st.children.ToList()) if (!child.destroyed) CloneObject(child.gameObject, t, map, made);
            return go;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    if (IsEngineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                object v = f.GetValue(from);
                bool ok;
                object c = CopyValue(v, f.FieldType, map, IsEngineType(f.DeclaringType), out ok, 0);
                if (ok) f.SetValue(to, c);
            }
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, bool engine, out bool ok, int depth)
        {
            ok = true;
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return v;
            if (depth > 8) { ok = false; return null; }
            Array arr = v as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(vt.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) { bool k; copy.SetValue(CopyValue(arr.GetValue(i), vt.GetElementType(), map, engine, out k, depth + 1), i); }
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v) { bool k; list.Add(CopyValue(e, vt.GetGenericArguments()[0], map, engine, out k, depth + 1)); }
                return list;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !(vt.Namespace ?? "").StartsWith("System"))
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
                CopyFields(v, copy, map);
                return copy;
            }
            if (engine) return v;
            ok = false;
            return null;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: resumes after its yield (a frame, seconds of scaled time, another coroutine, a download).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal string methodName;
        bool waiting;
        object waitFor;
        float due;
        int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine != null) stack.Push(routine); else done = true;
            string n = routine?.GetType().Name ?? "";
            methodName = n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n;
        }

        bool Ready()
        {
            if (Time.frameCount <= frame) return false;
            if (waitFor is WaitForSeconds) return Time.time >= due - 1e-5f;
            if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
            if (waitFor is WWW) return ((WWW)waitFor).isDone;
            return true;
        }

        internal void Step()
        {
            if (done) return;
            if (waiting) { if (!Ready()) return; waiting = false; }
            while (true)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                waiting = true; waitFor = y; frame = Time.frameCount;
                if (y is WaitForSeconds) due = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }
    }

    public static class Time
    {
        static float frameDelta;
        static float levelStart;
        internal static bool inFixed;
        /// <summary>
        /// Gives the frame's scaled time even during fixed steps in this stub, whereas Unity
        /// returns Time.fixedTime when it is read inside FixedUpdate.
        /// </summary>
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float timeSinceLevelLoad { get { return time - levelStart; } }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledTime += dt;
            frameDelta = dt * timeScale;
            time += frameDelta;
        }
        internal static void LevelLoaded() { levelStart = time; }
        internal static void Reset()
        {
            time = unscaledTime = frameDelta = levelStart = 0; frameCount = 0;
            fixedDeltaTime = 0.02f; timeScale = 1; inFixed = false;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }
        public static int targetFrameRate;
        public static void LoadLevel(string name) { Host.LoadLevel(name); }
        public static void LoadLevel(int index) { Host.LoadLevel(Host.SceneName(index)); }
        public static void Quit() { Host.QuitRequested = true; }
    }

    public class TextAsset : Object
    {
        public string text;
        public TextAsset() { }
        public TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    public static class Resources
    {
        /// <summary>What the host registered under the path, else null.</summary>
        public static Object Load(string path) { return Host.Asset(path); }
    }

    /// <summary>Saved preferences: in memory, and in the file the host names so that they outlive the program.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> values = new Dictionary<string, string[]>();
        static string file;

        /// <summary>The file that keeps the preferences; set by the host, which reads what it holds.</summary>
        public static string FilePath
        {
            get { return file; }
            set
            {
                file = value;
                values = file != null && File.Exists(file)
                    ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file))
                    : new Dictionary<string, string[]>();
            }
        }
        /// <summary>
        /// Every Set and Delete writes the whole file at once here, while Unity writes preferences
        /// on PlayerPrefs.Save or when the application quits; this stub has no Save.
        /// </summary>
        static void Write() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values)); }
        static void Set(string key, string type, string value) { values[key] = new[] { type, value }; Write(); }
        static string Get(string key, string type)
        {
            string[] v;
            return values.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s", value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, "f"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); Write(); }
        public static void DeleteAll() { values.Clear(); Write(); }
    }

    public static class Debug
    {
        /// <summary>Told of every line logged.</summary>
        public static event Action<string> Logged;
        static void Write(string line) { Console.WriteLine(line); if (Logged != null) Logged(line); }
        public static void Log(object message) { Write("[log] " + message); }
        public static void LogWarning(object message) { Write("[warning] " + message); }
        public static void LogError(object message) { Write("[error] " + message); }
        public static void LogException(Exception e) { Write("[exception] " + e); }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Enum)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The menu path is ignored; in Unity it places the component in the editor's Add Component
    /// menu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
