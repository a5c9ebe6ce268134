// Stand-in for the game engine's core: objects, components, messages, the frame loop, time,
// timers and coroutines. It runs the scripts of src/ and draws nothing. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o) => Engine.toDestroy.Add(o);

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public Transform transform { get; }
        public int layer;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) : this(name, new Type[0]) { }

        /// <summary>
        /// As in the engine, typeof(RectTransform) among the types gives the object a UI transform.
        /// </summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(t);
            }
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => !(c as Object).destroyed);

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Calls the method on each enabled script of this object that has it.
        /// </summary>
        public void SendMessage(string method, object arg = null)
        {
            foreach (Component c in components.ToArray())
            {
                // A method that no script here has is skipped silently, while Unity's SendMessage
                // by default logs an error when nothing receives it.
                if (c.enabledCalled && !c.destroyed) Engine.Call(c, method, arg);
            }
        }

        /// <summary>
        /// This stub matches whole names only; Unity's GameObject.Find also reads a name containing
        /// / as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.ActiveObjects().FirstOrDefault(g => g.name == name);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.ActiveObjects().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        internal bool awoken, enabledCalled, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal virtual bool isEnabled => true;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);

        /// <summary>
        /// The components on active objects, this one's own first, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children) Collect(child, found);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Engine.Refresh(gameObject);
            }
        }

        internal override bool isEnabled => _enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float delay) => Engine.timers.Add(new Engine.Timer { owner = this, method = method, due = Time.time + delay });

        public void CancelInvoke(string method) => Engine.timers.RemoveAll(t => t.owner == this && t.method == method);

        public Coroutine StartCoroutine(string method) => StartCoroutine((IEnumerator)Engine.Find(GetType(), method).Invoke(this, null));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float due;
        internal bool done;

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            // A yield of null or of anything but WaitForSeconds sets due to now, so a routine
            // started in Update is stepped again by RunTimers in that same frame; Unity resumes it
            // in the next frame.
            due = routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, so AddComponent adds nothing more; in Unity, adding a script
        /// with this attribute also adds the required component.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string name) { }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
        /// <summary>
        /// A constant in this stub, whereas Unity lets scripts set Time.fixedDeltaTime.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// The host's key press or release, seen during the next frame.
        /// </summary>
        public static void SetKey(KeyCode key, bool pressed) => (pressed ? down : up).Add(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The host's side of the stand-in: the frame loop and the world that it runs.
    /// </summary>
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        public static IReadOnlyList<GameObject> Roots => roots.ToArray();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Component> starting = new List<Component>(), live = new List<Component>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        static bool loading;

        /// <summary>
        /// Exceptions thrown by scripts; like the engine, the frame goes on after one.
        /// </summary>
        public static List<Exception> errors = new List<Exception>();

        /// <summary>
        /// Builds a scene: the objects that build creates wake up together once it has run.
        /// </summary>
        public static void Build(Action build)
        {
            int first = roots.Count;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject root in roots.Skip(first).ToArray()) Refresh(root);
        }

        /// <summary>
        /// One frame of dt seconds: FixedUpdate and physics in fixed steps, Update, timers and
        /// coroutines, tweens, LateUpdate, then destruction and scene loading.
        /// </summary>
        public static void Step(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.time += dt * Time.timeScale;
            RunStarts();
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                RunStarts();
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt * Time.timeScale;
            Broadcast("Update");
            RunTimers();
            LeanTween.Update();
            Broadcast("LateUpdate");
            EndFrame();
            Input.down.Clear();
            Input.up.Clear();
        }

        /// <summary>
        /// Empties the world and sets time back, for a new run in the same process.
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            toDestroy.Clear();
            timers.Clear();
            coroutines.Clear();
            starting.Clear();
            live.Clear();
            errors.Clear();
            Camera.all.Clear();
            Physics.Reset();
            LeanTween.Reset();
            SceneManager.Reset();
            Input.down.Clear();
            Input.up.Clear();
            Time.time = fixedTime = 0;
            Time.timeScale = 1;
        }

        internal static IEnumerable<GameObject> ActiveObjects() => roots.ToArray().SelectMany(r => Tree(r.transform)).Where(g => g.activeInHierarchy);

        internal static IEnumerable<GameObject> Tree(Transform t) => new[] { t.gameObject }.Concat(t.children.ToArray().SelectMany(Tree));

        /// <summary>
        /// Brings the object and its children in line with their active and enabled state:
        /// Awake, OnEnable and OnDisable as the engine calls them.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (loading) return;
            foreach (Component c in go.components.ToArray())
            {
                if (go.activeInHierarchy && !c.awoken && !c.destroyed)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
                bool want = go.activeInHierarchy && c.isEnabled && !c.destroyed;
                if (want && !c.enabledCalled)
                {
                    c.enabledCalled = true;
                    Call(c, "OnEnable");
                    if (c.started) live.Add(c); else starting.Add(c);
                }
                else if (!want && c.enabledCalled)
                {
                    Unhook(c);
                    Call(c, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static void RunStarts()
        {
            while (starting.Count > 0)
            {
                Component[] batch = starting.ToArray();
                starting.Clear();
                foreach (Component c in batch.Where(c => c.enabledCalled && !c.started))
                {
                    c.started = true;
                    live.Add(c);
                    Call(c, "Start");
                }
            }
        }

        static void Broadcast(string method)
        {
            foreach (Component c in live.ToArray())
            {
                if (c.enabledCalled && !c.destroyed) Call(c, method);
            }
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.Where(t => t.due <= Time.time + 1e-5f).OrderBy(t => t.due).ToArray())
            {
                timers.Remove(t);
                if (!t.owner.destroyed) Call(t.owner, t.method);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.due > Time.time + 1e-5f || !coroutines.Contains(c)) continue;
                Guard(c.Step);
                if (c.done) coroutines.Remove(c);
            }
        }

        static void EndFrame()
        {
            while (toDestroy.Count > 0)
            {
                Object[] batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (SceneManager.TakePending() is string scene)
            {
                foreach (GameObject root in roots.Where(r => !r.kept).ToArray()) DestroyNow(root);
                SceneManager.Open(scene);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                Refresh(c.gameObject);
                Unhook(c);
                return;
            }
            GameObject go = (GameObject)o;
            go.SetActive(false);
            go.transform.SetParent(null, false);
            roots.Remove(go);
            foreach (GameObject g in Tree(go.transform))
            {
                // No OnDestroy message is sent here, unlike Unity, which calls OnDestroy on each
                // script of a destroyed object.
                g.destroyed = true;
                foreach (Component comp in g.components)
                {
                    comp.destroyed = true;
                    Unhook(comp);
                }
            }
        }

        static void Unhook(Component c)
        {
            live.Remove(c);
            coroutines.RemoveAll(r => r.owner == (object)c);
            c.enabledCalled = false;
        }

        internal static MethodInfo Find(Type type, string method)
        {
            if (methods.TryGetValue((type, method), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
            }
            return methods[(type, method)] = found;
        }

        /// <summary>
        /// Calls a message on a component when its class has it, with the argument when it takes one.
        /// </summary>
        internal static void Call(Component c, string method, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), method);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            Guard(() =>
            {
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            });
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                errors.Add(e);
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine(e.StackTrace);
            }
        }
    }
}
