// Stand-in for the core of the Unity engine (UnityEngine, UnityEngine.SceneManagement): objects and
// components with Unity's lifecycle, frames, Invoke timers, scenes, transforms, time, input, player
// prefs and the application. Engine is the host's side, through which the example builds the scenes
// of the build list and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// A destroyed object converts to false here, but comparing it with null still gives false,
        /// unlike Unity, whose == also treats a destroyed object as equal to null.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
        public override string ToString() { return name; }

        static GameObject Owner(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = Owner(original), clone = Clone(go, go.name + "(Clone)", null);
            Engine.Wake(clone);
            return (T)(original is GameObject ? clone : (Object)clone.components[go.components.IndexOf((Component)(Object)original)]);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            Owner(clone).transform.position = position;
            Owner(clone).transform.rotation = rotation;
            return clone;
        }

        static GameObject Clone(GameObject go, string name, Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = go.tag, self = go.self };
            clone.transform.position = go.transform.position;
            clone.transform.rotation = go.transform.rotation;
            clone.transform.SetParent(parent);
            foreach (Component c in go.components.Skip(1))
            {
                // MemberwiseClone copies every field shallowly, so a list or array field stays
                // shared with the original; Unity's Instantiate builds new copies of serialized
                // fields and does not copy unserialized ones.
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                copy.awoken = copy.live = copy.started = false;
                clone.components.Add(copy);
            }
            foreach (Transform child in go.transform.children.ToList())
                Clone(child.gameObject, child.name, clone.transform);
            return clone;
        }

        /// <summary>
        /// Destruction happens at once here and sends no OnDestroy, unlike Unity, which waits until
        /// the end of the current frame and sends OnDestroy.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
                Engine.timers.Add((Time.now + t, null, null, () => Destroy(obj)));
            else if (obj is Component c && c)
            {
                Engine.Disable(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (obj is GameObject go && go)
            {
                Engine.Deactivate(go);
                go.transform.SetParent(null);
                Forget(go);
            }
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(go);
            go.transform.children.ForEach(child => Forget(child.gameObject));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool self = true, inScene = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == self)
                return;
            if (!value)
                Engine.Deactivate(this);
            self = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() != null)
                    return t.GetComponent<T>();
            return default(T);
        }

        /// <summary>
        /// Inactive children are searched too, unlike Unity's GetComponentInChildren, which skips
        /// inactive objects unless it is asked to include them.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return GetComponent<T>() != null ? GetComponent<T>()
                : transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// A component with no method of that name is skipped silently, whereas Unity by default
        /// logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToList())
                Engine.Send(c, methodName, value);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken, live, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                on = value;
                if (value)
                    Engine.Wake(gameObject);
                else
                    Engine.Disable(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add((Time.now + time, this, methodName, () => { if (this) Engine.Send(this, methodName); }));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Vector3 at;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        /// <summary>
        /// Setting rotation turns no children, unlike Unity, where children rotate with their
        /// parent.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward { get { return rotation.forward; } }

        // Children keep their place relative to their parent.
        public Vector3 position
        {
            get { return at; }
            set
            {
                Vector3 move = value - at;
                at = value;
                children.ForEach(child => child.position += move);
            }
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// A root object has no parent here, so this throws, unlike Unity, which gives its index
        /// among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return parent.children.IndexOf(this); }
        public void LookAt(Transform target) { rotation.forward = (target.position - at).normalized; }
        // Left plain: nothing here draws how a felled trunk tips over.
        public void RotateAround(Vector3 point, Vector3 axis, float angle) { }
    }

    /// <summary>
    /// The host's side: the build list, the open scene's objects, and the frame loop. Components that
    /// are added while a scene is built wake only once it is built, as deserialised ones do.
    /// </summary>
    public static class Engine
    {
        public static string[] scenes;
        public static Action<int> build;
        public static bool quit;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(double due, MonoBehaviour owner, string method, Action run)> timers = new List<(double, MonoBehaviour, string, Action)>();
        internal static Scene scene;
        internal static bool building, inFrame;
        internal static int pending = -1;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Takes an object out of the scene, to serve as a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            return go;
        }

        public static void Load(int index)
        {
            pending = -1;
            objects.Where(o => o.transform.parent == null).ToList().ForEach(Deactivate);
            objects.Clear();
            timers.Clear();
            scene = new Scene { name = scenes[index], buildIndex = index };
            building = true;
            build(index);
            building = false;
            objects.Where(o => o.transform.parent == null).ToList().ForEach(Wake);
            Debug.Log("scene: " + index + " " + scene.name);
        }

        public static void Frame()
        {
            inFrame = true;
            Time.now += Time.deltaTime;
            CrossPlatformInputManager.NextFrame();
            Input.NextFrame();
            List<Component> all = objects.SelectMany(o => o.components).ToList();
            foreach (Component c in all)
                if (c.live && !c.started)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            // Only Start and Update are sent; Unity's FixedUpdate and LateUpdate never run in this
            // stub.
            foreach (Component c in all)
                if (c.live && c.started)
                    Send(c, "Update");
            foreach (var t in timers.Where(t => t.due <= Time.now + 1e-6).ToList())
                if (timers.Remove(t))
                    t.run();
            foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>())
                agent.Move();
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                if (body.constraints != RigidbodyConstraints.FreezeAll)
                    body.transform.position += body.velocity * Time.deltaTime;
            inFrame = false;
            if (pending >= 0)
                Load(pending);
        }

        internal static void Wake(GameObject go)
        {
            if (building || !go.inScene || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToList())
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                if (!c.live && (!(c is Behaviour b) || b.enabled))
                {
                    c.live = true;
                    Send(c, "OnEnable");
                }
            }
            go.transform.children.ToList().ForEach(child => Wake(child.gameObject));
        }

        internal static void Deactivate(GameObject go)
        {
            go.components.ToList().ForEach(Disable);
            go.transform.children.ToList().ForEach(child => Deactivate(child.gameObject));
        }

        internal static void Disable(Component c)
        {
            if (c.live)
            {
                c.live = false;
                Send(c, "OnDisable");
            }
        }

        /// <summary>Calls the component's method of that name, private ones too, as Unity's messages do.</summary>
        internal static void Send(Component c, string method, object value = null)
        {
            if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m))
                methods[(c.GetType(), method)] = m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Each frame advances by a fixed 1/60 of a second times timeScale, where Unity measures
        /// the real time the frame took.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
        internal static double now;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static string identifier, companyName;
        /// <summary>
        /// This stub only logs the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open: " + url); }

        public static void Quit()
        {
            Debug.Log("quit");
            Engine.quit = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>The keys that the example holds for the next frame.</summary>
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { return down.Contains(key); }

        internal static void NextFrame()
        {
            down = held;
            held = new HashSet<KeyCode>();
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
        public static float Clamp01(float value) { return Clamp(value, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        internal static Vector3 zero { get { return new Vector3(); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        internal static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }
        public void Normalize() { this = normalized; }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return Dot(a - b, a - b) < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    /// <summary>Plain: a rotation holds only the direction that it turns forward to.</summary>
    public struct Quaternion
    {
        internal Vector3 forward;
        public static Quaternion identity { get { return new Quaternion { forward = Vector3.forward }; } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, so AddComponent adds nothing else, unlike Unity, which
        /// adds the required component as well.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.scenes.Length; } }
        public static Scene GetActiveScene() { return Engine.scene; }

        /// <summary>Takes effect at the end of the frame; outside a frame, at once.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Engine.inFrame)
                Engine.pending = sceneBuildIndex;
            else
                Engine.Load(sceneBuildIndex);
        }
    }
}
