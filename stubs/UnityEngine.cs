// Stand-in for the Unity engine (UnityEngine): game objects, components, the scripts' life cycle,
// coroutines, scene loading and saved preferences, run frame by frame by a host through Engine.
// Nothing is rendered and no physics is simulated: bodies only add up the pushes they are given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using GooglePlayGames;
using UnityEngine.Purchasing;

namespace UnityEngine
{
    /// <summary>
    /// There is no == override, so a destroyed object still compares unequal to null, unlike
    /// Unity's Object.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            // Only game objects are destroyed; a component passed here is left in place, while
            // Unity removes it.
            if (obj is GameObject go) Engine.doomed.Add(go);
        }

        /// <summary>
        /// A component passed here throws on the cast, while Unity keeps the component's game
        /// object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            return Instantiate(original, source.transform.position, source.transform.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            var copy = Copy(source, null, map, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in copies) Rewire(c, map);
            Engine.Wake(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            go.transform.position = source.transform.position;
            go.transform.rotation = source.transform.rotation;
            go.transform.parent = parent;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Skip(1))
            {
                // Copies every field, private ones included, while Unity's Instantiate copies only
                // serialized fields and leaves the rest at their defaults.
                var copy = (Component)c.MemberwiseClone();
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(copy);
                copies.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, go.transform, map, copies);
            return go;
        }

        // References that pointed inside the original point inside the copy.
        static void Rewire(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var inside)) f.SetValue(c, inside);
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out var item)) copy[i] = item;
                        f.SetValue(c, copy);
                    }
                }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool isPrefab; // set by the host: an asset in no scene until it is instantiated

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.inScene);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { go = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            var active = value ? null : Engine.ActiveParts(this);
            activeSelf = value;
            // Activation sends Awake to scripts not yet woken but never OnEnable, which Unity
            // sends on every activation.
            if (value) Engine.Wake(this);
            else Engine.Disable(active);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.inScene && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: moving a parent leaves its children where they are, while Unity moves
        /// them with it.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends neither OnEnable nor OnDisable, which Unity sends.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.Resume(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// What the host drives: the scenes by build index, the keys held, and the frames.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time;
        static int frame;
        static bool loading;
        internal static int? pending;
        internal static int active;
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>The object of that name in the running scene, active or not.</summary>
        public static GameObject Named(string name) => objects.FirstOrDefault(g => g.name == name && g.inScene);

        public static IEnumerable<T> All<T>() => objects.Where(g => g.inScene).SelectMany(g => g.components.OfType<T>());

        /// <summary>Runs one frame of step seconds; true when it ends by loading a scene.</summary>
        public static bool Frame(float step)
        {
            frame++;
            time += step;
            Time.deltaTime = step;
            var scripts = objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in scripts)
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in scripts)
                if (b.started && Runs(b)) Send(b, "Update");
            foreach (var c in routines.ToList())
                if (routines.Contains(c) && c.frame < frame && time + 1e-6 >= c.wakeAt) Resume(c);
            Sweep();
            if (pending == null) return false;
            active = pending.Value;
            pending = null;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
            Sweep();
            Console.WriteLine("Scene " + scenes[active].name);
            loading = true;
            scenes[active].build();
            loading = false;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Wake(g);
            return true;
        }

        /// <summary>A new install: no objects, saved values, sign-in or paying store.</summary>
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            keys.Clear();
            PlayerPrefs.saved.Clear();
            pending = null;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            UnityPurchasing.storePays = false;
            PlayGamesPlatform.Instance = null;
            Social.Active = null;
        }

        /// <summary>Calls the method of that name, private or public, on a script; null when it has none.</summary>
        public static object Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message, args.Length);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static bool Runs(MonoBehaviour b) => b.enabled && b.go.activeInHierarchy && !b.go.destroyed;

        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static List<GameObject> ActiveParts(GameObject g) => Tree(g).Where(p => p.inScene && p.activeInHierarchy).ToList();

        internal static void Wake(GameObject g)
        {
            if (loading) return;
            foreach (var b in ActiveParts(g).SelectMany(p => p.components.OfType<MonoBehaviour>()).ToList())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
        }

        internal static void Disable(List<GameObject> parts)
        {
            foreach (var p in parts)
            {
                routines.RemoveAll(r => r.owner.go == p);
                foreach (var b in p.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken && b.enabled) Send(b, "OnDisable");
            }
        }

        static void Kill(GameObject g)
        {
            var parts = ActiveParts(g);
            foreach (var p in Tree(g))
            {
                p.destroyed = true;
                objects.Remove(p);
            }
            g.transform.parent = null;
            // Destroyed scripts get OnDisable but never OnDestroy, which Unity also sends.
            Disable(parts);
        }

        static void Sweep()
        {
            while (doomed.Count > 0)
            {
                var g = doomed[0];
                doomed.RemoveAt(0);
                if (!g.destroyed) Kill(g);
            }
        }

        internal static void Resume(Coroutine c)
        {
            routines.Remove(c);
            if (!c.routine.MoveNext()) return;
            // Only WaitForSeconds delays: any other yielded value, including the Coroutine of a
            // nested StartCoroutine, resumes on the next frame, while Unity waits for the nested
            // routine to finish.
            c.wakeAt = time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
            c.frame = frame;
            routines.Add(c);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0);
        public static Vector3 up => new Vector3(0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(y, Vector3.up) * Axis(x, Vector3.right) * Axis(z, new Vector3(0, 0, 1));

        static Quaternion Axis(float degrees, Vector3 a)
        {
            var s = (float)Math.Sin(degrees * Math.PI / 360);
            return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(degrees * Math.PI / 360));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Kept apart from bodyType here, while in Unity setting isKinematic also changes bodyType.
        /// </summary>
        public bool isKinematic;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        public Vector3 totalForce; // the sums of what was given, for the host
        public float totalTorque;

        public void AddForce(Vector3 force) => totalForce += force;
        public void AddTorque(float torque) => totalTorque += torque;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D { }

    public class HingeJoint2D : Behaviour
    {
        public bool useMotor;
    }

    public class Animator : Behaviour
    {
        public string[] triggers = new string[0]; // every trigger set, in order, for the host

        public void SetTrigger(string name) => triggers = triggers.Append(name).ToArray();
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class SpriteRenderer : Component { }

    public class Sprite : Object { }

    public static class Resources
    {
        /// <summary>A sprite named path when Assets/Resources/path.png was shipped, else null.</summary>
        public static T Load<T>(string path) where T : Object =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".png")) ? new Sprite { name = path } as T : null;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so nothing outlives the process, while Unity writes preferences to
        /// disk.
        /// </summary>
        public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        public static int GetInt(string key) => saved.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static string GetString(string key) => saved.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => saved[key] = value;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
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
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        /// <summary>
        /// An unknown name queues index -1, and the next frame throws on it; Unity only logs an
        /// error and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.pending = Engine.scenes.FindIndex(s => s.name == sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.active].name, buildIndex = Engine.active };
    }
}
