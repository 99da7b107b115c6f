// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), which no registry serves.
// It keeps the parts of Unity's object model and lifecycle that the scripts rely on. Stand-in-only:
// Engine.Frame (the host's frame loop), SceneManager.sceneBuilder (the host builds each scene),
// Input.held, Application.internetReachability's setter and ParticleSystem.particleCount's setter
// (the device), ParticleSystem.burst (the particles that Play emits), Camera.aspect's setter (the
// screen).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// A destroyed object compares equal to null, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Clone(original);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObject.GetComponentsInChildren(type, includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool enabledState = true;

        public bool enabled
        {
            get { return enabledState; }
            set { enabledState = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(transform);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>
        /// Self first, then depth-first; disabled components are included, inactive objects only
        /// with includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Walk(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Walk(includeInactive).SelectMany(g => g.components.Where(type.IsInstanceOfType)).ToArray();
        }

        /// <summary>
        /// A name that no component defines is skipped silently here, unlike Unity, whose
        /// SendMessage by default logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Call(component, methodName);
            }
        }

        /// <summary>
        /// Active objects only; "A/B" finds B under a parent named A.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.All().FirstOrDefault(g => g.activeInHierarchy && g.Matches(name));
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.All().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        internal bool Matches(string path)
        {
            Transform current = transform;
            foreach (string part in path.Split('/').Reverse())
            {
                if (current == null || current.name != part)
                {
                    return false;
                }
                current = current.parent;
            }
            return true;
        }

        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return Enumerable.Empty<GameObject>();
            }
            return new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Walk(includeInactive)));
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Assigning parent keeps localPosition here, so the world position shifts with the new
        /// parent. In Unity, assigning parent keeps the world position and changes localPosition.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                (parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
                parentTransform = value;
                (value == null ? Engine.roots : value.children).Add(this);
                Engine.Refresh(gameObject);
            }
        }

        /// <summary>
        /// World position as the sum of local positions; rotation and scale of parents are not applied.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public override string ToString() { return Engine.Format(x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }

        public override string ToString() { return Engine.Format(x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float length = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            double half = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(half) / length;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public override string ToString() { return Engine.Format(x, y, z, w); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public override string ToString() { return "RGBA" + Engine.Format(r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public override string ToString() { return Engine.Format(x, y, width, height); }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float aspect = 16f / 9f;

        public static Camera main
        {
            get { return Engine.All().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        /// <summary>
        /// The viewport in pixels, on a screen 1024 pixels wide.
        /// </summary>
        public Rect pixelRect
        {
            get { return new Rect(rect.x * 1024, rect.y * 1024 / aspect, rect.width * 1024, rect.height * 1024 / aspect); }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class PolygonCollider2D : Collider2D
    {
        [SerializeField]
        private List<Vector2[]> paths = new List<Vector2[]> { new Vector2[0] };

        public Vector2[] points { get { return GetPath(0); } set { SetPath(0, value); } }
        public int pathCount { get { return paths.Count; } }

        public Vector2[] GetPath(int index) { return (Vector2[])paths[index].Clone(); }

        public void SetPath(int index, Vector2[] points)
        {
            while (paths.Count <= index)
            {
                paths.Add(new Vector2[0]);
            }
            paths[index] = (Vector2[])points.Clone();
        }
    }

    /// <summary>
    /// No renderer is rebuilt: the host sets the live particle count.
    /// </summary>
    public class ParticleSystem : Component
    {
        public int particleCount { get; set; }
        public bool isPlaying { get; private set; }
        public int burst;

        public void Play()
        {
            isPlaying = true;
            particleCount = burst;
            Debug.Log("Particles " + name + " play");
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool playOnAwake;
        /// <summary>
        /// No clip has a length here, so a source plays on once started.
        /// </summary>
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Plays and logs even when the source is disabled or its object inactive, unlike Unity,
        /// which does not play a disabled AudioSource.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound " + name + (mute ? " (muted)" : ""));
        }
    }

    public class Texture : Object
    {
    }

    public static class Resources
    {
        /// <summary>
        /// No art ships: every path loads a blank placeholder texture named by that path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            return new Texture { name = path } as T;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which keeps PlayerPrefs on
        /// disk between runs.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// A neutral placeholder (Unity's default) that names no product and is not the ad-free
        /// package, so the ad-free check stays in force.
        /// </summary>
        public static string bundleIdentifier { get { return "com.Company.ProductName"; } }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static event Action quitting;

        public static void OpenURL(string url)
        {
            Debug.Log("Open URL " + url);
        }

        /// <summary>
        /// Nothing shuts down here, unlike a Unity player, which closes the application. Ending the
        /// run is left to the handlers of quitting.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application quits");
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
    }

    public enum KeyCode
    {
        Backspace = 8,
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        /// <summary>
        /// The keys that the host holds down.
        /// </summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// NextDouble never reaches 1, so max is never returned, unlike Unity's float Range, which
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine
    {
    }

    /// <summary>
    /// Stand-in-only: the engine's player loop, which the host drives frame by frame.
    /// </summary>
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeAt;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int hold;

        /// <summary>
        /// One frame: Start for new behaviours, Update, due coroutines, then destroys and a scene load.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                if (b.Live)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                if (b.Live)
                {
                    Call(b, "Update");
                }
            }
            // A coroutine started during this frame's Start or Update that yields null has wakeAt
            // equal to the current time. This loop therefore steps it again in the same frame,
            // unlike Unity, which resumes it on the next frame.
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && Time.time >= r.wakeAt - 0.0001f)
                {
                    Step(r);
                }
            }
            foreach (Object o in destroyQueue.ToArray())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            SceneManager.LoadPending();
        }

        internal static IEnumerable<GameObject> All()
        {
            return roots.ToArray().SelectMany(t => t.gameObject.Walk(true));
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return All().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Builds objects with the lifecycle held, as a scene is deserialized before Awake runs.
        /// </summary>
        internal static void Build(Action build)
        {
            hold++;
            try
            {
                build();
            }
            finally
            {
                hold--;
            }
            foreach (Transform root in roots.ToArray())
            {
                Refresh(root.gameObject);
            }
        }

        /// <summary>
        /// Awake once when first active, then OnEnable or OnDisable on each change; coroutines
        /// stop when their object is deactivated.
        /// </summary>
        internal static void Refresh(GameObject gameObject)
        {
            if (hold > 0 || gameObject == null)
            {
                return;
            }
            foreach (GameObject g in gameObject.Walk(true).ToList())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (g.activeInHierarchy && !b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    if (b.Live != b.onEnableCalled)
                    {
                        b.onEnableCalled = b.Live;
                        Call(b, b.onEnableCalled ? "OnEnable" : "OnDisable");
                    }
                    if (!g.activeInHierarchy)
                    {
                        routines.RemoveAll(r => r.owner == b);
                    }
                }
            }
        }

        /// <summary>
        /// Calls a lifecycle or message method by name, private ones and those of base classes
        /// included; an exception is logged, as Unity logs it, and the frame goes on.
        /// </summary>
        internal static void Call(Component component, string name)
        {
            Type type = component.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = method;
            }
            try
            {
                method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + type.Name + "." + name + ": " + e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        private static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.wakeAt = Time.time + (wait == null ? 0f : wait.seconds);
        }

        /// <summary>
        /// OnDestroy is never called here, unlike Unity, which calls it on each destroyed
        /// MonoBehaviour that had been awoken.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                g.SetActive(false);
                (g.transform.parent == null ? roots : g.transform.parent.children).Remove(g.transform);
                foreach (GameObject x in g.Walk(true))
                {
                    x.destroyed = true;
                    x.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (obj is Component c && !c.destroyed)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                if (c is MonoBehaviour b)
                {
                    routines.RemoveAll(r => r.owner == b);
                    if (b.onEnableCalled)
                    {
                        Call(b, "OnDisable");
                    }
                }
            }
        }

        /// <summary>
        /// Clones a GameObject tree, named "(Clone)" at its root, with its components' public and
        /// [SerializeField] fields; references into the tree point at the clones.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CloneTree(original, null, map);
                copy.name = original.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            });
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            if (parent != null)
            {
                copy.transform.parent = parent;
            }
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                map[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform child in original.transform.children.ToArray())
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, Map(f.GetValue(from), map));
                    }
                }
            }
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object clone) ? clone : o;
                case Array array:
                    Array arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(Map(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list:
                    IList listCopy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(Map(item, map));
                    }
                    return listCopy;
                case EventDelegate e:
                    return new EventDelegate((EventDelegate.Callback)Map(e.callback, map));
                case Delegate d when d.Target is Object target && map.ContainsKey(target):
                    return Delegate.CreateDelegate(d.GetType(), map[target], d.Method);
                default:
                    return value;
            }
        }

        internal static string Format(params float[] values)
        {
            return "(" + string.Join(", ", values.Select(v => v.ToString("0.###", CultureInfo.InvariantCulture))) + ")";
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return Engine.roots.Select(t => t.gameObject).ToArray();
        }
    }

    public static class SceneManager
    {
        private static Scene activeScene;
        private static string pendingScene;

        public static event Action<Scene> sceneUnloaded;

        /// <summary>
        /// Stand-in-only: the host builds the named scene's objects, as a scene file would hold them.
        /// </summary>
        public static Action<string> sceneBuilder;

        public static Scene GetActiveScene() { return activeScene; }

        /// <summary>
        /// Loads at the end of the frame: the current scene's objects are destroyed and its
        /// sceneUnloaded raised, then the named scene is built and woken.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static void LoadPending()
        {
            if (pendingScene == null)
            {
                return;
            }
            string next = pendingScene;
            pendingScene = null;
            foreach (Transform root in Engine.roots.ToArray())
            {
                Engine.DestroyNow(root.gameObject);
            }
            if (activeScene.name != null)
            {
                sceneUnloaded?.Invoke(activeScene);
            }
            activeScene = new Scene { name = next };
            Debug.Log("Scene " + next + " loaded");
            Engine.Build(() => sceneBuilder(next));
        }
    }
}

namespace UnityEngine.UI { }
