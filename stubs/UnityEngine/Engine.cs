// Stand-in for the Unity engine's player loop (UnityEngine): the host side that steps frames, runs the scripts' messages, coroutines and Invoke, destroys objects and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        public static event Action Tick;
        public static event Action Cleared;
        public static Action<string> SceneLoader;
        public static int Exceptions;

        internal static bool loading;
        internal static double now;
        internal static string pendingScene;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
        static readonly List<Tuple<Object, double>> destroys = new List<Tuple<Object, double>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        public static void BeginLoad()
        {
            loading = true;
        }

        public static void EndLoad()
        {
            loading = false;
            foreach (GameObject root in roots.ToArray())
            {
                if (root.activeInHierarchy) Activate(root, true);
            }
        }

        public static void MakePrefab(GameObject go)
        {
            RemoveRoot(go);
            go.isPrefab = true;
        }

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go)) roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        public static List<GameObject> ActiveObjects()
        {
            var found = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Walk(root, found);
            return found;
        }

        static void Walk(GameObject go, List<GameObject> found)
        {
            if (!go.active || go.destroyed) return;
            found.Add(go);
            foreach (Transform child in go.transform.children) Walk(child.gameObject, found);
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            var found = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b && b.enabled) found.Add(b);
                }
            }
            return found;
        }

        public static void Guard(Action callback)
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions++;
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) method = m;
                    }
                }
                methods[key] = method;
            }
            return method;
        }

        public static void Call(MonoBehaviour target, string name, object value = null)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null) return;
            try
            {
                object result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine) StartCoroutine(target, routine, name);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy) Enable(b, true);
        }

        internal static void Enable(MonoBehaviour b, bool on)
        {
            if (b.enableCalled == on) return;
            b.enableCalled = on;
            Call(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void Activate(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || c.destroyed) continue;
                if (on)
                {
                    Wake(b);
                }
                else
                {
                    if (b.enableCalled) Enable(b, false);
                    StopCoroutines(r => r.owner == b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active) Activate(child.gameObject, on);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            object current = c.routine.Current;
            c.resumeAt = current is WaitForSeconds w ? now + w.seconds - 1e-6 : now + FrameTime / 2;
            c.waitFor = current as Coroutine;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.FindAll(match)) c.done = true;
            coroutines.RemoveAll(match);
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time)
        {
            invokes.Add(Tuple.Create(owner, name, now + time - 1e-6));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(i => i.Item1 == owner && i.Item2 == name);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(Tuple.Create(obj, now + t - 1e-6));
        }

        /// <summary>
        /// No script is sent OnDestroy here, unlike Unity, which sends it to destroyed scripts that
        /// had been awake.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Activate(go, false);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                RemoveRoot(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.enableCalled) Enable(b, false);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        public static void Step()
        {
            // Every frame lasts exactly 1/60 s here, so deltaTime never varies, unlike Unity,
            // where it follows the real frame time.
            Time.deltaTime = FrameTime;
            foreach (MonoBehaviour b in ActiveBehaviours())
            {
                if (b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once per Step, unlike Unity, which runs it on its own fixed
            // clock, zero or several times per frame.
            Run("FixedUpdate");
            Run("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner) StopCoroutines(r => r == c);
                else if (now >= c.resumeAt && (c.waitFor == null || c.waitFor.done)) Resume(c);
            }
            foreach (var i in invokes.ToArray())
            {
                if (now < i.Item3) continue;
                invokes.Remove(i);
                if (i.Item1) Call(i.Item1, i.Item2);
            }
            Tick?.Invoke();
            Run("LateUpdate");
            now += FrameTime;
            Time.time = (float)now;
            foreach (var d in destroys.ToArray())
            {
                if (now < d.Item2) continue;
                destroys.Remove(d);
                DestroyNow(d.Item1);
            }
            Input.down.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Clear(false);
                SceneManagement.SceneManager.active = scene;
                if (SceneLoader != null) SceneLoader(scene);
            }
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour b in ActiveBehaviours())
            {
                if (b.started && b.isActiveAndEnabled) Call(b, message);
            }
        }

        public static void Wait(float seconds)
        {
            for (double end = now + seconds - 1e-6; now < end;) Step();
        }

        public static void PressKey(KeyCode key)
        {
            Input.down.Add(key);
            Step();
        }

        public static void Clear(bool everything)
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (everything || !root.persistent) DestroyNow(root);
            }
            coroutines.RemoveAll(c => !c.owner);
            invokes.RemoveAll(i => !i.Item1);
            destroys.Clear();
            pendingScene = null;
            Cleared?.Invoke();
        }
    }

    public static class Time
    {
        public static float deltaTime = Engine.FrameTime;
        /// <summary>
        /// Defaults to the 1/60 s frame time, unlike Unity's default fixed timestep of 0.02 s.
        /// </summary>
        public static float fixedDeltaTime = Engine.FrameTime;
        public static float time;
    }

    /// <summary>
    /// Only three keys exist, numbered 0 to 2, unlike Unity's KeyCode, which has many more and
    /// gives Space 32 and Escape 27.
    /// </summary>
    public enum KeyCode
    {
        None,
        Space,
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// No keyboard is read: a key counts as down only during the Step started by
        /// Engine.PressKey, since Step clears the set at its end.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Log, LogWarning and DrawRay do nothing and LogError only writes to standard error,
        /// unlike Unity, which shows these in its console or Scene view.
        /// </summary>
        public static void Log(object message) { }

        public static void LogWarning(object message) { }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this in-memory map and Save does nothing, so nothing outlasts the
        /// process, unlike Unity, which stores them persistently.
        /// </summary>
        public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so adding the script adds no required component, unlike Unity.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string active = "Flipman";

        /// <summary>
        /// Only the name is recorded; at the end of the next Engine.Step non-persistent roots are
        /// destroyed and the name goes to Engine.SceneLoader, so nothing loads unless that hook
        /// does it, unlike Unity.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy(Func<UnityAction, UnityAction> map);
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) Engine.Guard(() => call());
        }

        internal override UnityEventBase Copy(Func<UnityAction, UnityAction> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (UnityAction call in listeners) copy.listeners.Add(map(call));
            return copy;
        }
    }
}
