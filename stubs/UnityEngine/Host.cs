// Stand-in for Unity's engine: the player loop. `Host` is the only way the start and the tests drive the engine
// (scenes, frames, input, posts); the internal part holds the live objects, message dispatch, coroutines and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a simulated player loop that the program's start and its tests drive by hand. Step runs
    /// whole frames, and keys, GUI clicks, slider values and posted actions queued between frames
    /// are swapped in at the start of the next one. Each frame loads any requested scene, then runs
    /// posts, Start, Update, coroutines, Invokes, frame hooks, LateUpdate, FixedUpdate and OnGUI,
    /// then carries out queued destroys and checks for a scene load again. Messages are looked up
    /// by reflection on name and parameter count and cached, and exceptions from game code are
    /// caught, recorded in Exceptions and printed so the loop keeps going. Reset clears all of this
    /// shared static state between runs.
    /// </summary>
    public static class Host
    {
        // ---- live state (internal) ----
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<(double at, Object obj)> timedDestroys = new List<(double, Object)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Action> posts = new List<Action>();
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        internal static List<string> guiNow = new List<string>();
        static List<string> guiNext = new List<string>();
        internal static float? slideNow;
        static float? slideNext;
        internal static readonly List<string> guiDrawn = new List<string>();
        internal static bool inGUI;
        internal static double time;
        internal static float timeScale = 1f, deltaTime = 1f / 30f;
        internal static string pendingLoad;
        internal static AsyncOperation pendingAsync;
        static bool inFrame;
        static int frameCount;
        static bool hasQuit;
        static string currentScene;
        static string dataPath = Environment.GetEnvironmentVariable("DATA_PATH") ?? "./data";
        static string assetsPath;

        internal sealed class Invocation { public MonoBehaviour owner; public string method; public double at; public float rate; public bool cancelled; }

        // ---- public API ----
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string name)
        {
            if (!SceneExists(name)) return;
            DoLoad(name);
        }

        public static string CurrentScene => currentScene;
        public static int FrameCount => frameCount;
        public static bool HasQuit => hasQuit;
        public static event Action FrameHook;

        public static void Step(int frames = 1)
        {
            if (inFrame) throw new InvalidOperationException("Host.Step called from inside a frame");
            for (int i = 0; i < frames && !hasQuit; i++) Frame();
        }

        public static void Wait(float seconds) => Step((int)Math.Ceiling(seconds * 30 - 1e-4));

        public static void PressKey(KeyCode key) => keysNext.Add(key);
        public static Vector3 MousePosition { get; set; }
        public static void ClickGui(string label) => guiNext.Add(label);
        /// <summary>In the next OnGUI pass the first slider or scrollbar drawn is moved to this value (within its range).</summary>
        public static void SlideGui(float value) => slideNext = value;
        /// <summary>What the last OnGUI pass drew, one line an element ("button LABEL", "slider 0.5", "text 30 FPS", ...).</summary>
        public static IReadOnlyList<string> GuiDrawn => guiDrawn;
        public static void Post(Action action) { lock (posts) posts.Add(action); }

        public static void SendMessageByName(string objectName, string method, object arg) => Post(() =>
        {
            var go = GameObject.Find(objectName);
            if (go is null) Debug.LogWarning("UnitySendMessage: object '" + objectName + "' not found (" + method + ")");
            else go.SendMessage(method, arg);
        });

        public static List<GameObject> Roots() => objects.FindAll(g => !g.destroyed && !g.isPrefab && g.transform.parentField == null);

        public static GameObject Prefab(GameObject go)
        {
            bool was = go.activeInHierarchy;
            go.isPrefab = true;
            if (was) Activate(go, false);
            return go;
        }

        public static void Collide(GameObject self, GameObject other)
        {
            // Collision and trigger messages come only from these calls; no physics step checks
            // contacts, unlike Unity, where the physics engine raises OnCollisionEnter and
            // OnTriggerEnter on its own.
            var collision = new Collision(other);
            foreach (var c in self.components.ToArray()) if (c is MonoBehaviour mb && Live(mb)) Call(mb, "OnCollisionEnter", collision);
        }

        public static void Trigger(GameObject self, GameObject other)
        {
            var col = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
            foreach (var c in self.components.ToArray()) if (c is MonoBehaviour mb && Live(mb)) Call(mb, "OnTriggerEnter", col);
        }

        public static string DataPath
        {
            get => dataPath;
            set { dataPath = value; PlayerPrefs.Reload(); SystemInfo.deviceId = null; }
        }

        /// <summary>Folder served for "jar:file://...!/assets/FILE" URLs: env ASSETS_PATH, else the first
        /// "stubs/UnityEngine/assets" found from the current directory upward, else "./assets".</summary>
        public static string AssetsPath
        {
            get
            {
                if (assetsPath != null) return assetsPath;
                string env = Environment.GetEnvironmentVariable("ASSETS_PATH");
                if (!string.IsNullOrEmpty(env)) return assetsPath = env;
                for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
                {
                    string p = Path.Combine(d.FullName, "stubs", "UnityEngine", "assets");
                    if (Directory.Exists(p)) return assetsPath = p;
                }
                return assetsPath = Path.GetFullPath("assets");
            }
            set => assetsPath = value;
        }

        /// <summary>Exceptions thrown by game code inside messages, coroutines and posts (each is also printed, as Unity logs them).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
            pendingDestroys.Clear(); timedDestroys.Clear();
            lock (posts) posts.Clear();
            keysNow.Clear(); keysNext.Clear(); guiNow.Clear(); guiNext.Clear(); slideNow = slideNext = null; guiDrawn.Clear();
            pendingLoad = null; pendingAsync = null; currentScene = null;
            frameCount = 0; time = 0; timeScale = 1f; deltaTime = 1f / 30f;
            MousePosition = Vector3.zero; hasQuit = false; inGUI = false; inFrame = false;
            Exceptions.Clear();
            RenderSettings.Reset(); GUI.color = Color.white; Screen.orientation = ScreenOrientation.Portrait;
            PlayerPrefs.Reload(); SystemInfo.deviceId = null;
        }

        // ---- the frame ----
        static void Frame()
        {
            inFrame = true;
            try
            {
                LoadPending();   // asked for between frames (the player's click): in place before the old scene's scripts run again
                frameCount++;
                // Every frame counts as exactly 1/30 s of game time scaled by timeScale, unlike
                // Unity, where deltaTime is the measured length of the previous frame; at
                // timeScale 0.5 each frame advances time by about 0.0167 s whatever the wall clock
                // does.
                deltaTime = timeScale / 30f;
                time += deltaTime;
                keysNow = keysNext; keysNext = new HashSet<KeyCode>();

                List<Action> now;
                lock (posts) { now = posts; posts = new List<Action>(); }
                foreach (var p in now) Guard(p);

                foreach (var mb in behaviours.ToArray())
                    if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
                Each("Update");
                RunCoroutines();
                RunInvokes();
                if (FrameHook != null) foreach (Action h in FrameHook.GetInvocationList()) Guard(h);
                Each("LateUpdate");
                // FixedUpdate runs exactly once per frame, after LateUpdate, unlike Unity, whose
                // fixed step runs zero or more times per frame before Update.
                Each("FixedUpdate");

                guiNow = guiNext; guiNext = new List<string>();
                slideNow = slideNext; slideNext = null;
                guiDrawn.Clear();
                inGUI = true;
                Each("OnGUI");
                inGUI = false;
                guiNow.Clear();

                RunDestroys();
                LoadPending();
                keysNow.Clear();
            }
            finally { inFrame = false; inGUI = false; }
        }

        static void LoadPending()
        {
            if (pendingLoad == null) return;
            string n = pendingLoad; var op = pendingAsync;
            pendingLoad = null; pendingAsync = null;
            DoLoad(n);
            if (op != null) op.done = true;
        }

        static void Each(string message)
        {
            foreach (var mb in behaviours.ToArray()) if (mb.started && Live(mb)) Call(mb, message);
        }

        internal static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabledField && mb.gameObjectField.activeInHierarchy;

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception ex) { LogException(ex); }
        }

        internal static void LogException(Exception ex)
        {
            if (ex is TargetInvocationException t && t.InnerException != null) ex = t.InnerException;
            Exceptions.Add(ex);
            Console.WriteLine("ERROR: " + ex);
        }

        // ---- scenes ----
        internal static bool SceneExists(string name)
        {
            if (name != null && scenes.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        static void DoLoad(string name)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && !go.keep && !go.isPrefab && go.transform.parentField == null) DestroyNow(go);
            Compact();
            currentScene = name;
            scenes[name]();
        }

        internal static void Quit()
        {
            if (hasQuit) return;
            foreach (var mb in behaviours.ToArray()) if (Live(mb)) Call(mb, "OnApplicationQuit");
            hasQuit = true;
            Console.WriteLine("Application.Quit(): the player has quit");
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Method by name and parameter count on the runtime type first (non-public too), then on its base types.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == argc) { m = mi; break; }
            return methodCache[key] = m;
        }

        /// <summary>Sends a Unity message (Awake, Update, OnTriggerEnter, ...); a method taking no parameter also receives a message sent with one.</summary>
        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null && args.Length > 0) { m = FindMethod(mb.GetType(), name, 0); args = Array.Empty<object>(); }
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, args.Length == 0 ? null : args);
                if (r is IEnumerator e) StartCoroutine(mb, e, null);
            }
            catch (Exception ex) { LogException(ex); }
            return true;
        }

        internal static void SendMessage(GameObject go, string name, bool hasArg, object value)
        {
            bool any = false;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && Live(mb))
                    any |= hasArg ? Call(mb, name, value) : Call(mb, name);
            if (!any) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        // ---- activation ----
        /// <summary>Awake (first time) then OnEnable, as when a component is added to an active object.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabledField && !mb.destroyed && mb.gameObjectField.activeInHierarchy) Call(mb, "OnEnable");
        }

        /// <summary>Sends the messages of go's tree becoming active (Awake/OnEnable) or inactive (OnDisable, coroutines end).</summary>
        internal static void Activate(GameObject go, bool active)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || go.activeInHierarchy != active) continue;
                if (active) Wake(mb);
                else
                {
                    if (mb.awoken && mb.enabledField) Call(mb, "OnDisable");
                    foreach (var co in coroutines) if (co.owner == mb) co.done = true;
                }
            }
            foreach (var ch in go.transform.children.ToArray())
                if (ch.gameObjectField.activeSelfField && !ch.gameObjectField.isPrefab) Activate(ch.gameObjectField, active);
        }

        internal static bool IsPrefabTree(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parentField) if (t.gameObjectField.isPrefab) return true;
            return false;
        }

        // ---- destruction ----
        static void RunDestroys()
        {
            var due = timedDestroys.FindAll(d => d.at <= time + 1e-6);
            timedDestroys.RemoveAll(d => d.at <= time + 1e-6);
            var list = pendingDestroys.ToArray();
            pendingDestroys.Clear();
            foreach (var o in list) DestroyNow(o);
            foreach (var d in due) DestroyNow(d.obj);
            Compact();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                Flatten(go, tree);
                if (go.activeInHierarchy)
                    foreach (var g in tree)
                        if (g.activeInHierarchy)
                            foreach (var c in g.components.ToArray())
                                if (c is MonoBehaviour mb && mb.awoken && mb.enabledField && !mb.destroyed) Call(mb, "OnDisable");
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                foreach (var g in tree) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
                go.transform.parentField?.children.Remove(go.transform);
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabledField && comp.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void Flatten(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var ch in go.transform.children) Flatten(ch.gameObjectField, into);
        }

        static void Compact()
        {
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            invokes.RemoveAll(i => i.cancelled || i.owner.destroyed);
        }

        // ---- coroutines and invokes ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception ex) { c.done = true; LogException(ex); return; }
            c.waitFor = c.routine.Current;
            c.yieldFrame = frameCount;
            if (c.waitFor is WaitForSeconds w) c.resumeAt = time + w.seconds;
        }

        static bool Ready(Coroutine c)
        {
            if (c.yieldFrame >= frameCount) return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _: return time >= c.resumeAt - 1e-6;
                case WWW www: www.WaitDone(); return true;   // a request completes within the frame it is waited on
                case Coroutine nested: return nested.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c)) Advance(c);
            }
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.cancelled) continue;
                if (i.owner.destroyed) { i.cancelled = true; continue; }
                if (time < i.at - 1e-6) continue;
                if (i.rate > 0) i.at += i.rate; else i.cancelled = true;
                MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called."); i.cancelled = true; continue; }
                try { m.Invoke(i.owner, null); } catch (Exception ex) { LogException(ex); }
            }
        }
    }
}
