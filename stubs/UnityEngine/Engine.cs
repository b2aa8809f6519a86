// Stand-in for the Unity player's loop: the host's side of the engine stand-in. It holds the
// scene, sends the scripts' messages by name, runs frames of 0.02 s game time (Starts,
// FixedUpdate and a physics step, Update, coroutines, destroys, level loads) and instantiates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Set by the host: a builder for each level name, and the project's layer names after
        // Unity's built-in ones.
        public static Dictionary<string, Action> Levels = new Dictionary<string, Action>();
        public static List<string> Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public static bool quit;

        internal static List<GameObject> scene = new List<GameObject>();
        internal static bool loading;
        internal static double now;
        internal static string pendingLevel;
        static List<Object> doomed = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double wake;
        }

        // Takes an object and its children out of the scene: a prefab gets no messages and is not found.
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (GameObject g in root.Tree())
            {
                g.prefab = true;
                scene.Remove(g);
            }
            return root;
        }

        // The active, enabled components of a type in the scene, in the order made or last activated.
        public static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject g in scene.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is T t && !c.destroyed && (!(c is Behaviour b) || b.enabled))
                            yield return t;
        }

        /// <summary>
        /// Each call advances game time by one Time.deltaTime and runs exactly one FixedUpdate and
        /// physics step before Update. Unity instead runs FixedUpdate zero or more times a frame to
        /// keep pace with its fixed timestep.
        /// </summary>
        public static void Frame()
        {
            now += Time.deltaTime;
            Input.NextFrame();
            StartDue();
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step();
                StartDue();
            }
            Broadcast("Update");
            foreach (Routine r in routines.ToArray())
                if (r.wake <= now + 1e-6 && routines.Contains(r))
                    Resume(r);
            while (doomed.Count > 0)
            {
                Object[] batch = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in batch)
                    Kill(o);
            }
            if (pendingLevel != null)
                Load();
        }

        // As in Unity, what the physics step made starts before this frame's Update.
        static void StartDue()
        {
            foreach (Behaviour b in Live<Behaviour>())
                if (b.awake && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in Live<Behaviour>())
                if (b.started && b.gameObject.activeInHierarchy && b.enabled)
                    Send(b, message);
        }

        // Calls the named method of the component, whatever its access, if it has one.
        internal static void Send(Component target, string message, object argument = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
        }

        internal static void SendToObject(GameObject target, string message, object argument)
        {
            foreach (Component c in target.components.ToArray())
                if (c is Behaviour && c.awake && !c.destroyed)
                    Send(c, message, argument);
        }

        // Awake the first time, then OnEnable, unless the object is inactive or about to be destroyed.
        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy || doomed.Contains(c.gameObject))
                return;
            if (!c.awake)
            {
                c.awake = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
                Send(c, "OnEnable");
        }

        static void WakeAll(IEnumerable<GameObject> objects)
        {
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components.ToArray())
                    Wake(c);
        }

        internal static void SetActive(GameObject g, bool value)
        {
            if (g.active == value)
                return;
            GameObject[] wasLive = g.Tree().Where(o => o.activeInHierarchy).ToArray();
            g.active = value;
            if (g.prefab || loading)
                return;
            if (value)
            {
                // As in Unity, behaviours enabled again run after those that stayed enabled.
                GameObject[] tree = g.Tree().ToArray();
                scene.RemoveAll(o => tree.Contains(o));
                scene.AddRange(tree);
                WakeAll(tree);
            }
            else
                Disable(wasLive);
        }

        static void Disable(GameObject[] objects)
        {
            foreach (GameObject o in objects)
                foreach (Component c in o.components.ToArray())
                    if (c is Behaviour b && b.awake && b.enabled)
                        Send(c, "OnDisable");
            routines.RemoveAll(r => objects.Contains(r.owner.gameObject));
        }

        internal static void Destroy(Object o)
        {
            if (!(o is null) && !doomed.Contains(o))
                doomed.Add(o);
        }

        static void Kill(Object o)
        {
            if (o.destroyed)
                return;
            if (o is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                routines.RemoveAll(r => r.owner == (object)component);
                return;
            }
            GameObject root = (GameObject)o;
            GameObject[] tree = root.Tree().ToArray();
            Disable(tree.Where(g => g.activeInHierarchy).ToArray());
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                    if (c is Behaviour && c.awake)
                        Send(c, "OnDestroy");
                foreach (Component c in g.components)
                    c.destroyed = true;
                g.destroyed = true;
                scene.Remove(g);
            }
            routines.RemoveAll(r => r.owner.destroyed);
            root.transform.parentTransform?.children.Remove(root.transform);
        }

        // Destroys every object not kept by DontDestroyOnLoad, builds the level, then wakes what it made.
        static void Load()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject g in scene.ToArray())
                if (g.transform.parent is null && !g.kept && !g.destroyed)
                    Kill(g);
            Application.loadedLevelName = level;
            int first = scene.Count;
            loading = true;
            Levels[level]();
            loading = false;
            WakeAll(scene.Skip(first));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Resume(r);
            return new Coroutine();
        }

        static void Resume(Routine r)
        {
            if (!r.steps.MoveNext())
                routines.Remove(r);
            else
                r.wake = now + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
        }

        // A live copy of the whole hierarchy; fields pointing into it are pointed at the copies.
        internal static Object Instantiate(Object original, Vector3? position)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, copies);
            foreach (Object c in copies.Values)
                for (Type t = c.GetType(); t != typeof(Component) && t != typeof(GameObject); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object target && copies.TryGetValue(target, out Object mapped))
                            f.SetValue(c, mapped);
            if (position.HasValue)
                copy.transform.position = position.Value;
            if (!loading)
                WakeAll(copy.Tree());
            return copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            Transform from = source.transform, to = g.transform;
            to.parentTransform = parent;
            parent?.children.Add(to);
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            copies[source] = g;
            copies[from] = to;
            foreach (Component c in source.components.Skip(1))
            {
                // MemberwiseCopy copies every field, private and non-serialized ones too. Unity's
                // Instantiate carries over only serialized fields and leaves the others at their
                // defaults.
                Component k = (Component)c.MemberwiseCopy();
                k.awake = k.started = false;
                g.Attach(k);
                copies[c] = k;
            }
            foreach (Transform child in from.children)
                Copy(child.gameObject, to, copies);
            return g;
        }
    }
}
