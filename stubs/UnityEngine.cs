// Stand-in for the Unity engine (namespace UnityEngine): only the members the game's scripts call.
// No physics simulation, no rendering, no audio output; Host.cs runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed or missing object counts as false.
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        // Deferred to the end of the frame.
        public static void Destroy(Object o) => Host.doomed.Add(o);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Turning an object on sends only Awake here, and turning it off sends nothing; Unity
            // also sends OnEnable and OnDisable.
            if (value && !Host.loading) Host.Awaken(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Made through the component's non-public constructor, as Unity makes them.
        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (!Host.loading) Host.Awaken(this);
            return c;
        }

        /// <summary>
        /// Only an exact name matches here; Unity also reads slashes as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 position
        {
            // Only offsets add up here; Unity also applies the parent's rotation and scale.
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        // Setting the parent keeps the world position, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Fixed here, unlike Unity, where it turns with the object's rotation.
        /// </summary>
        public Vector3 right => new Vector3(1, 0, 0);
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Transform Find(string name) => children.FirstOrDefault(t => t.gameObject.name == name);
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs the method by name after the delay, on game time.
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, time));

        public static void print(object message) => Console.WriteLine(message);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        string label;
        public static Color green => new Color { label = "green" };
        public static Color yellow => new Color { label = "yellow" };
        public static Color red => new Color { label = "red" };
        public override string ToString() => label ?? "white";
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 1/60 s per frame times timeScale, where Unity measures the real frame time.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().ToLowerInvariant());
        public static bool GetKeyUp(string name) => up.Contains(name);
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Always 0 here; Unity gives the index of the level that is loaded.
        /// </summary>
        public static int loadedLevel => 0;
        public static RuntimePlatform platform => OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
            : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

        // There is one scene: it is built anew at the end of the frame, while statics keep their values.
        public static void LoadLevel(int index) => Host.reload = true;
        public static void Quit() => Host.quitting = true;
        public static void OpenURL(string url) => Console.WriteLine("open: " + url);
    }

    public struct NetworkPlayer
    {
        public string ipAddress;
    }

    public static class Network
    {
        // This machine's first IPv4 address on a working interface, or 0.0.0.0 when it has none.
        public static NetworkPlayer player
        {
            get
            {
                foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
                    if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                        foreach (var a in nic.GetIPProperties().UnicastAddresses)
                            if (a.Address.AddressFamily == AddressFamily.InterNetwork)
                                return new NetworkPlayer { ipAddress = a.Address.ToString() };
                return new NetworkPlayer { ipAddress = "0.0.0.0" };
            }
        }
    }

    // Strings and ints kept in a text file, one a line: "int NAME=VALUE" or "string NAME=VALUE".
    // The file is PLAYERPREFS if that is set, else playerprefs.txt in the working folder; Save writes it.
    public static class PlayerPrefs
    {
        static string path;
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static PlayerPrefs() => Open(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");

        // Host entry, not Unity's: reads the prefs from another file.
        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                int space = line.IndexOf(' '), eq = line.IndexOf('=');
                string key = line.Substring(space + 1, eq - space - 1), value = line.Substring(eq + 1);
                values[key] = line.StartsWith("int ") ? int.Parse(value) : value;
            }
        }

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(path, values.Select(p => (p.Value is int ? "int " : "string ") + p.Key + "=" + p.Value));
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The delay is ignored here.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        // An impulse adds to the velocity (mass 1); nothing moves the body by it here.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    // An axis-aligned box of the given size around the object's position.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D { }
    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        // An enabled collider of an active object on a masked layer within the radius, or null.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var g in Host.objects)
            {
                var c = g.GetComponent<Collider2D>();
                if (!g.activeInHierarchy || c == null || !c.enabled || (layerMask & (1 << g.layer)) == 0) continue;
                Vector2 centre = g.transform.position;
                float dx = Math.Max(Math.Abs(point.x - centre.x) - c.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - centre.y) - c.size.y / 2, 0);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        // Host entry, not Unity's: the state last played.
        public string played { get; private set; }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void Play(string stateName) => played = stateName;
    }

    public class SpriteRenderer : Behaviour { }

    // A blank placeholder: the name is all there is of the sound.
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) Console.WriteLine("sound: " + clip.name);
        }
    }
}
