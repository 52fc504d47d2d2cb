// Stand-in for the Unity engine: the frame loop, messages, Invoke, coroutines, Destroy and scene
// loading, plus the few calls a host (the example or a test) makes in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float wakeAt; public int frame; public Routine waitFor; public bool done; }
        class Pending { public MonoBehaviour target; public string method; public float due; }
        class Doomed { public Object obj; public float due; }

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<Behaviour> asleep = new List<Behaviour>();
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Doomed> doomed = new List<Doomed>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int? sceneToLoad;

        /// <summary>The host's builder: makes the objects of the scene with this build index when it loads.</summary>
        public static Action<int> buildScene;
        /// <summary>Set by Application.Quit; the host's loop ends when it is.</summary>
        public static bool quitRequested;
        /// <summary>The result the next ad shows with; Finished unless the host chooses another.</summary>
        public static ShowResult nextAdResult = ShowResult.Finished;
        /// <summary>Fixed steps in each frame; more than 1 plays a frame rate below the physics rate.</summary>
        public static int fixedStepsPerFrame = 1;
        /// <summary>Every line Debug.Log wrote, in order.</summary>
        public static readonly List<string> log = new List<string>();

        /// <summary>Runs the frame loop for the given number of frames.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs frames for the given number of seconds of game time.</summary>
        public static void Run(float seconds) => Step(Mathf.RoundToInt(seconds / Time.fixedDeltaTime));

        /// <summary>Clears the scene and every engine state, for the next test.</summary>
        public static void Reset()
        {
            foreach (var g in all.ToArray()) g.destroyed = true;
            foreach (var g in all) foreach (var c in g.components) c.destroyed = true;
            all.Clear(); asleep.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); log.Clear();
            sceneToLoad = null; buildScene = null; quitRequested = false; nextAdResult = ShowResult.Finished; fixedStepsPerFrame = 1;
            SceneManager.Reset();
            Physics2D.Reset();
            Input.Reset();
            Advertisement.Reset();
            AudioSource.Reset();
            Time.time = 0; Time.timeScale = 1; Time.frameCount = 0; Time.deltaTime = Time.fixedDeltaTime;
        }

        /// <summary>A prefab: an object kept out of the scene that Instantiate copies into it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        public static void Press(KeyCode key) => Input.Press(key);
        public static void Release(KeyCode key) => Input.Release(key);

        static void Frame()
        {
            WakeAndStart();
            // Each frame's deltaTime is fixed: one physics step times timeScale, then times
            // fixedStepsPerFrame once the fixed steps have run. Time.time likewise advances by
            // that fixed amount. In Unity, both follow the measured length of each frame instead.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            if (Time.timeScale > 0)
                for (int s = 0; s < fixedStepsPerFrame; s++)
                {
                    Each("FixedUpdate");
                    Physics2D.Simulate(Time.fixedDeltaTime * Time.timeScale);
                }
            Time.deltaTime *= fixedStepsPerFrame;
            Each("Update");
            Each("LateUpdate");
            RunInvokes();
            // Coroutines waiting on null or WaitForSeconds resume here, after LateUpdate. In Unity
            // they resume after Update and before LateUpdate.
            RunRoutines();
            RunDestroys();
            LoadPendingScene();
            Time.time += Time.fixedDeltaTime * Time.timeScale * fixedStepsPerFrame;
            Time.frameCount++;
            Input.EndFrame();
        }

        static void WakeAndStart()
        {
            Wake();
            foreach (var b in Behaviours())
                if (!b.started && b.awoken && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
        }

        internal static void Wake()
        {
            foreach (var b in asleep.ToArray())
                if (b.destroyed || b.awoken) asleep.Remove(b);
                else if (!InPrefab(b.gameObject) && b.gameObject.activeInHierarchy) { asleep.Remove(b); b.Wake(); }
        }

        static IEnumerable<Behaviour> Behaviours() =>
            Live().SelectMany(g => g.components).OfType<Behaviour>().ToArray();

        static void Each(string message)
        {
            foreach (var b in Behaviours())
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
        }

        internal static bool InPrefab(GameObject g) => g.transform.root.gameObject.isPrefab;
        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed && !InPrefab(g)).ToArray();
        internal static void Register(GameObject g) => all.Add(g);
        internal static void Added(Component c)
        {
            if (c is Behaviour b)
            {
                if (!InPrefab(c.gameObject) && c.gameObject.activeInHierarchy && !(c is MonoBehaviour)) b.awoken = true;
                else asleep.Add(b);
            }
        }

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        internal static IEnumerable<T> FindObjectsOfType<T>() where T : Object
        {
            foreach (var g in Live())
            {
                if (!g.activeInHierarchy) continue;
                if (g is T t) yield return t;
                foreach (var c in g.components) if (c is T ct && !c.destroyed) yield return ct;
            }
        }

        /// <summary>Sends a message to a behaviour by name, whatever the method's access.</summary>
        internal static bool Send(Component target, string message, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, message), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[(type, message)] = m;
            }
            if (m == null) return false;
            // An exception thrown inside a message leaves the frame loop here and stops the frame.
            // Unity instead logs the exception and goes on calling the other scripts.
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) StartRoutine(mb, e);
            }
            catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
            return true;
        }

        /// <summary>Sends a message to every active, enabled behaviour of a game object.</summary>
        internal static void SendToObject(GameObject g, string message, params object[] args)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && b.enabled && g.activeInHierarchy) Send(b, message, args);
        }

        internal static void SendTree(GameObject g, string message)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour b && b.awoken && b.enabled && !b.destroyed)
                {
                    Send(b, message);
                    if (message == "OnDisable") b.StopAllCoroutines();
                }
            foreach (var child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) SendTree(child.gameObject, message);
        }

        /// <summary>After Instantiate: references inside the copied tree point at the copies.</summary>
        internal static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            if (!(copy is Component) || copy is Transform) return;
            for (var t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(copy);
                    if (v is Object o && map.TryGetValue(o, out var to)) f.SetValue(copy, to);
                    else if (v is Object[] arr && arr.Any(x => x is not null && map.ContainsKey(x)))
                    {
                        var na = (Object[])arr.Clone();
                        for (int i = 0; i < na.Length; i++) if (na[i] is not null && map.TryGetValue(na[i], out var ai)) na[i] = ai;
                        f.SetValue(copy, na);
                    }
                }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
            => invokes.Add(new Pending { target = target, method = method, due = Time.time + time });
        internal static bool IsInvoking(MonoBehaviour target, string method)
            => invokes.Any(p => p.target == (Object)target && p.method == method);
        internal static void CancelInvokes(MonoBehaviour target, string method)
            => invokes.RemoveAll(p => p.target == (Object)target && (method == null || p.method == method));

        static void RunInvokes()
        {
            foreach (var p in invokes.Where(p => p.due <= Time.time + 1e-4f).ToArray())
            {
                invokes.Remove(p);
                if (p.target.destroyed) continue;
                if (p.target.gameObject.activeInHierarchy) Send(p.target, p.method);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(e);
            owner.routines.Add(r);
            routines.Add(r);
            Advance(r);
            return new Coroutine { routine = r };
        }

        static void Advance(Routine r)
        {
            while (!r.done)
            {
                if (r.stack.Count == 0 || r.owner.destroyed) { r.done = true; break; }
                var e = r.stack.Peek();
                r.frame = Time.frameCount;
                if (!e.MoveNext()) { r.stack.Pop(); continue; }
                switch (e.Current)
                {
                    case WaitForSeconds w: r.wakeAt = Time.time + w.seconds; return;
                    case Coroutine c: r.waitFor = c.routine; return;
                    case IEnumerator inner: r.stack.Push(inner); continue;
                    default: r.wakeAt = 0; return;
                }
            }
            r.owner.routines.Remove(r);
        }

        static void RunRoutines()
        {
            foreach (var r in routines.ToArray())
            {
                if (r.done) { routines.Remove(r); continue; }
                if (r.waitFor != null) { if (!r.waitFor.done) continue; r.waitFor = null; }
                else if (r.frame == Time.frameCount || r.wakeAt > Time.time + 1e-4f) continue;
                Advance(r);
                if (r.done) routines.Remove(r);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) => doomed.Add(new Doomed { obj = obj, due = Time.time + t });

        static void RunDestroys()
        {
            foreach (var d in doomed.Where(d => d.due <= Time.time + 1e-4f).ToArray())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy && !InPrefab(g)) SendTree(g, "OnDisable");
                SendDestroy(g);
                g.transform.parentField?.children.Remove(g.transform);
                g.transform.parentField = null;
                MarkTree(g);
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                if (c is MonoBehaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) { Send(b, "OnDisable"); b.StopAllCoroutines(); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void SendDestroy(GameObject g)
        {
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
            foreach (var child in g.transform.children.ToArray()) SendDestroy(child.gameObject);
        }

        static void MarkTree(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour b) b.StopAllCoroutines(); }
            foreach (var child in g.transform.children) MarkTree(child.gameObject);
        }

        static void LoadPendingScene()
        {
            if (sceneToLoad == null) return;
            int index = sceneToLoad.Value;
            sceneToLoad = null;
            foreach (var g in Live().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(g);
            all.RemoveAll(g => g.destroyed);
            doomed.RemoveAll(d => d.obj.destroyed);
            SceneManager.Activate(index);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Only five keys exist in this stub, unlike Unity's KeyCode, which has many more with their
    /// own numeric values.
    /// </summary>
    public enum KeyCode { Escape, Space, X, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        internal static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
        internal static void Release(KeyCode k) => held.Remove(k);
        internal static void EndFrame() => down.Clear();
        internal static void Reset() { held.Clear(); EndFrame(); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message?.ToString() ?? "Null";
            Host.log.Add(line);
            Console.WriteLine(line);
        }
        /// <summary>
        /// Both DrawLine overloads draw nothing in this stub, unlike Unity, which draws the line in
        /// the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
    }

    public static class Application
    {
        static string dataPath;
        /// <summary>A folder the host may set; by default one under the temp folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                // The default is a shared folder under the system temp folder, created again on
                // each read, and a host may set the path. In Unity the property is read-only and
                // names a folder for each application.
                if (dataPath == null) dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin-data");
                System.IO.Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }
        /// <summary>
        /// Quit only sets the host's flag and logs a line here. In a built Unity player it closes
        /// the application.
        /// </summary>
        public static void Quit() { Host.quitRequested = true; Debug.Log("Application.Quit"); }
        /// <summary>
        /// OpenURL only logs the address in this stub, unlike Unity, which hands it to the system
        /// to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }
}
