// Stand-in for the engine's player loop (UnityEngine): the host registers scenes and prefabs and
// plays frames; messages are called by reflection, coroutines and invokes run in scaled time, and
// destroys and scene loads take effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            public string method; public float due; public float repeat;
            public Invocation(string m, float d, float r) { method = m; due = d; repeat = r; }
        }

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static string pendingScene;
        static bool loadingScene;
        static readonly List<Behaviour> deferredAwake = new List<Behaviour>();
        static float fixedAccumulator;

        internal static bool BuildingAsset;
        public static bool QuitRequested { get; internal set; }
        /// <summary>Told of every scene that has loaded.</summary>
        public static event Action<string> SceneLoaded;

        /// <summary>Empties the world, the registries and the clock, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in scene.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            scene.Clear(); builders.Clear(); sceneOrder.Clear(); assets.Clear();
            pendingDestroys.Clear(); deferredAwake.Clear();
            pendingScene = null; loadingScene = false; fixedAccumulator = 0; QuitRequested = false;
            SceneLoaded = null;
            Time.Reset(); Input.Reset(); Physics.Reset();
            Application.loadedLevelName = null; Application.loadedLevel = -1;
        }

        public static void Scene(string name, Action build) { builders[name] = build; if (!sceneOrder.Contains(name)) sceneOrder.Add(name); }
        internal static string SceneName(int index) { return sceneOrder[index]; }

        /// <summary>Builds a prefab: objects made inside are assets, outside the world, until instantiated.</summary>
        public static GameObject Prefab(string path, Action<GameObject> build)
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            try
            {
                GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                build(go);
                assets[path] = go;
                return go;
            }
            finally { BuildingAsset = was; }
        }
        internal static Object Asset(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }

        /// <summary>Loads the first scene now, as the engine does at start.</summary>
        public static void Start(string sceneName) { pendingScene = sceneName; LoadPending(); }

        /// <summary>Plays frames for the given span of game time.</summary>
        public static void Run(float seconds, float frame = 1f / 60f)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end - 1e-6f && !QuitRequested) Step(frame);
        }

        /// <summary>One frame: start, fixed steps with physics, update, coroutines, invokes, GUI, then the frame's destroys and load.</summary>
        public static void Step(float frame = 1f / 60f)
        {
            Time.BeginFrame(frame);
            foreach (MonoBehaviour b in Behaviours()) if (!b.started && b.enabled) { b.started = true; RunMessage(b, "Start"); }
            fixedAccumulator += Time.deltaTime;
            float fixedStep = Time.fixedDeltaTime;
            // Every owed fixed step runs however long the frame was; the engine caps this catch-up
            // with its maximum allowed timestep, and this loop has no cap.
            while (fixedAccumulator >= fixedStep && fixedStep > 0)
            {
                fixedAccumulator -= fixedStep;
                Time.inFixed = true;
                foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled) Messages.Call(b, "FixedUpdate", null);
                Physics.Step(fixedStep);
                Time.inFixed = false;
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled) Messages.Call(b, "Update", null);
            foreach (MonoBehaviour b in Behaviours())
            {
                foreach (Coroutine c in b.coroutines.ToList()) if (!c.done && Live(b)) c.Step();
                b.coroutines.RemoveAll(c => c.done);
                RunInvokes(b);
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled) Messages.Call(b, "LateUpdate", null);
            // OnGUI is called once per frame here, with no GUI event; the engine calls it several
            // times a frame, once for each GUI event such as layout and repaint.
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled) Messages.Call(b, "OnGUI", null);
            EndFrame();
            Input.EndFrame();
        }

        static void RunInvokes(MonoBehaviour b)
        {
            foreach (Invocation i in b.invokes.ToList())
            {
                if (!b.invokes.Contains(i) || Time.time < i.due || !Live(b)) continue;
                if (i.repeat >= 0) i.due += Math.Max(i.repeat, 1e-4f); else b.invokes.Remove(i);
                Messages.Call(b, i.method, null);
            }
        }

        static void EndFrame()
        {
            foreach (var p in pendingDestroys.ToList())
            {
                if (p.Value > Time.time) continue;
                pendingDestroys.Remove(p);
                DestroyNow(p.Key);
            }
            if (pendingScene != null) LoadPending();
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in scene.Where(g => !g.persistent && g.transform.parent == null).ToList()) DestroyNow(g);
            pendingDestroys.RemoveAll(p => !p.Key || p.Key is GameObject && !((GameObject)p.Key).persistent);
            Action build;
            // The engine's LoadLevel logs an error for an unknown level and keeps the current
            // scene. Here the old scene's objects are already destroyed when this throws.
            if (!builders.TryGetValue(name, out build)) throw new InvalidOperationException("Level '" + name + "' is not in the host's scenes");
            Application.loadedLevelName = name;
            Application.loadedLevel = sceneOrder.IndexOf(name);
            Time.LevelLoaded();
            loadingScene = true;
            try { build(); }
            finally { loadingScene = false; }
            foreach (Behaviour b in deferredAwake.ToList()) if (Live(b) && !b.awoken) AwakeNow(b);
            deferredAwake.Clear();
            if (SceneLoaded != null) SceneLoaded(name);
        }

        internal static void LoadLevel(string name) { pendingScene = name; }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return scene.Where(g => !g.destroyed && g.active).ToList();
        }
        internal static IEnumerable<Component> LiveComponents(Type type)
        {
            return LiveObjects().SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList();
        }
        static List<MonoBehaviour> Behaviours()
        {
            return LiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => !b.destroyed && b.awoken).ToList();
        }
        static bool Live(Component c) { return !c.destroyed && c.owner != null && !c.owner.destroyed && c.owner.active; }

        internal static void AddToScene(GameObject g) { g.inScene = true; scene.Add(g); }

        /// <summary>Awake runs on an active object at once, or after the scene builder has set the inspector values.</summary>
        internal static void ComponentAdded(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || !c.owner.active) return;
            if (loadingScene) deferredAwake.Add(b); else AwakeNow(b);
        }
        /// <summary>Scripts get Awake; the engine's own components (audio sources, animations) do their own part.</summary>
        static void AwakeNow(Behaviour c)
        {
            c.awoken = true;
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) { c.Awoken(); return; }
            RunMessage(b, "Awake");
            if (Live(b) && b.enabled) Messages.Call(b, "OnEnable", null);
        }
        /// <summary>Awake for objects brought into the world (instantiated), in order.</summary>
        internal static void Arrived(IEnumerable<GameObject> objects)
        {
            List<GameObject> list = objects.ToList();
            foreach (GameObject g in list) AddToScene(g);
            foreach (GameObject g in list)
                if (g.active)
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                        if (!b.awoken && Live(b)) { if (loadingScene) deferredAwake.Add(b); else AwakeNow(b); }
        }
        internal static void Activated(GameObject g)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
            {
                if (!b.awoken) { if (loadingScene) deferredAwake.Add(b); else AwakeNow(b); }
                else if (b.enabled && b is MonoBehaviour) Messages.Call(b, "OnEnable", null);
            }
        }
        internal static void Deactivated(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                b.StopAllCoroutines();
                if (b.awoken && b.enabled) Messages.Call(b, "OnDisable", null);
            }
        }

        /// <summary>Runs a message that may be a coroutine (an IEnumerator Start, say).</summary>
        static void RunMessage(MonoBehaviour b, string message)
        {
            object result = Messages.Invoke(b, message, null);
            IEnumerator routine = result as IEnumerator;
            if (routine != null) b.StartCoroutine(routine);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                scene.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            if (comp != null) { DestroyComponent(comp); comp.owner.components.Remove(comp); return; }
            obj.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            // OnDisable and OnDestroy are skipped when the owner is inactive at this moment, even
            // for a behaviour that has awoken. The engine still calls OnDestroy on any object that
            // was once active.
            if (b != null && b.awoken && !c.destroyed && c.owner.active)
            {
                if (b.enabled) Messages.Call(b, "OnDisable", null);
                Messages.Call(b, "OnDestroy", null);
            }
            if (b != null) { b.StopAllCoroutines(); b.invokes.Clear(); }
            c.destroyed = true;
        }
    }

    /// <summary>Calls the engine's messages by name, whatever their access, with or without their parameter.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (cache.TryGetValue((type, name), out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition() || SameSignature(o, m)))
                        list.Add(m);
            }
            cache[(type, name)] = found = list.ToArray();
            return found;
        }
        static bool SameSignature(MethodInfo a, MethodInfo b)
        {
            return a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));
        }

        /// <summary>True when the receiver has such a method.</summary>
        public static bool Call(Component target, string name, object arg)
        {
            MethodInfo[] ms = Find(target.GetType(), name);
            if (ms.Length == 0) return false;
            Invoke(target, name, arg);
            return true;
        }
        public static object Invoke(Component target, string name, object arg)
        {
            MethodInfo[] ms = Find(target.GetType(), name);
            MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
