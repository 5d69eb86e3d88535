// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy and the
// engine's own duties (scene loads, Awake/OnEnable/Start/Update found by name, coroutines, the
// frame). Only what this game's scripts call; Host holds the hooks that the host program uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only the name with "(Clone)", the tag and the position are copied, so the copy has
            // just a Transform, whereas Unity copies every component and child; a component
            // original gives the copy's first T, null for anything but a Transform.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.position = position;
            return original is GameObject ? copy as T : copy.GetComponent<T>();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        /// <summary>
        /// Only components are accepted: a GameObject fails the cast, and the component leaves its
        /// object at once, whereas Unity also destroys GameObjects and does so after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object target)
        {
            Component component = (Component)target;
            component.gameObject.components.Remove(component);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Host.Objects.Add(this);
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(type => type != typeof(RectTransform)))
                AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Deactivating calls no OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
                Host.Enable(this);
        }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy)
                return null;
            return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>())
                .FirstOrDefault(found => found != null);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // A component added while Host.loading is set gets no Awake or OnEnable until the
            // builder returns, whereas Unity calls Awake inside AddComponent on an active object.
            if (component is Behaviour behaviour && !Host.loading && activeInHierarchy)
                Host.Wake(behaviour);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.Objects.FirstOrDefault(found => found.tag == tag && found.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToList())
                Host.Call(component, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awake, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.Start(this, routine); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localEulerAngles;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        /// <summary>The parent's position plus localPosition; rotation and scale are not applied.</summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class RectTransform : Transform { }

    /// <summary>
    /// Host hooks, not Unity's API: the scene builders by build index, the objects of the loaded
    /// scenes, and the frame. A frame moves Time on, does the async loads asked for before it, calls
    /// Start on behaviours enabled since the last frame, then Update, then resumes the coroutines.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static bool loading;
        static int frame;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
            public AsyncOperation operation;
        }

        public static GameObject Find(string name) { return Objects.Find(found => found.name == name); }

        /// <summary>Drops every object, coroutine and pending load, for a fresh start.</summary>
        public static void Reset()
        {
            Objects.Clear();
            routines.Clear();
            pending.Clear();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime;
            Time.time = frame * FrameTime;
            foreach (AsyncOperation operation in pending.Where(operation => operation.frame < frame).ToList())
            {
                pending.Remove(operation);
                Load(operation.sceneIndex);
                operation.isDone = true;
            }
            List<Behaviour> live = Objects.Where(found => found.activeInHierarchy)
                .SelectMany(found => found.components.OfType<Behaviour>())
                .Where(behaviour => behaviour.awake && behaviour.enabled).ToList();
            foreach (Behaviour behaviour in live.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (Behaviour behaviour in live.Where(behaviour => Objects.Contains(behaviour.gameObject)))
                Call(behaviour, "Update");
            foreach (Routine routine in routines.ToList())
            {
                if (!Objects.Contains(routine.owner.gameObject) || !routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (routine.frame < frame && Time.time >= routine.until - 0.0001f
                    && (routine.operation == null || routine.operation.isDone))
                    Step(routine);
            }
        }

        internal static void Load(int sceneIndex)
        {
            // Dropped objects get no OnDisable or OnDestroy, which Unity calls on what a scene
            // load unloads.
            Objects.RemoveAll(found => !Root(found).kept);
            int first = Objects.Count;
            loading = true;
            Scenes[sceneIndex]();
            loading = false;
            foreach (GameObject built in Objects.Skip(first).Where(built => built.activeInHierarchy).ToList())
                foreach (Behaviour behaviour in built.components.OfType<Behaviour>().ToList())
                    if (!behaviour.awake)
                        Wake(behaviour);
        }

        internal static AsyncOperation LoadLater(int sceneIndex)
        {
            AsyncOperation operation = new AsyncOperation { sceneIndex = sceneIndex, frame = frame };
            pending.Add(operation);
            return operation;
        }

        static GameObject Root(GameObject found)
        {
            Transform top = found.transform;
            while (top.parent != null)
                top = top.parent;
            return top.gameObject;
        }

        /// <summary>Called when an object becomes active in the hierarchy, for it and its active children.</summary>
        internal static void Enable(GameObject found)
        {
            if (loading)
                return;
            foreach (Behaviour behaviour in found.components.OfType<Behaviour>().ToList())
                Wake(behaviour);
            foreach (Transform child in found.transform.children.ToList())
                if (child.gameObject.active)
                    Enable(child.gameObject);
        }

        internal static void Wake(Behaviour behaviour)
        {
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled)
                Call(behaviour, "OnEnable");
        }

        /// <summary>Calls a method found by name, private or public, as Unity does for messages.</summary>
        internal static void Call(Component target, string methodName, object value = null)
        {
            MethodInfo method = target.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null,
                    method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.until = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
            routine.operation = routine.body.Current as AsyncOperation;
        }
    }
}
