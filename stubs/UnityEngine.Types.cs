// Stand-in for the Unity engine's value types and services (UnityEngine): vectors, time, random,
// log, stored preferences, resources, audio, animation, input, screen, network state, rendering and
// physics components, coroutine waits, and the namespaces UnityEngine.Events and SceneManagement.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        /// <summary>
        /// Compares exactly, unlike Unity, where vectors closer than about 1e-5 count as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object other) => other is Vector2 v && v == this;
        public override int GetHashCode() => (x, y).GetHashCode();
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            return length <= maxDistanceDelta || length == 0 ? target : current + d * (maxDistanceDelta / length);
        }
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// Holds no fields, so identity here is an empty value, unlike Unity, where it is the
        /// quaternion (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    /// <summary>A fixed frame of 0.02 s, the same for Update and FixedUpdate.</summary>
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>The max is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Kept in a file; the host can set its path.</summary>
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.json";
        static Dictionary<string, string> data;

        public static string Path { get => path; set { path = value; data = null; } }
        static Dictionary<string, string> Data =>
            data ??= File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Writes the file on every set, unlike Unity, which keeps changes in memory until Save or
        /// quit.
        /// </summary>
        public static void SetString(string key, string value) { Data[key] = value; Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Data));
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Loads from the folder Resources beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            // Any matching file comes back as a TextAsset holding its full text, unlike Unity,
            // which returns the asset's own type from the built resources.
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public class AudioClip : Object { }

    /// <summary>Remembers what it plays, so the host can show it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public readonly List<string> playedOneShots = new List<string>();
        /// <summary>
        /// isPlaying stays true until Stop even without loop, unlike Unity, where it turns false
        /// when the clip ends; no sound is made.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => playedOneShots.Add(oneShot.name);
    }

    /// <summary>Its state is the last trigger set; Rebind goes back to the default state.</summary>
    public class Animator : Behaviour
    {
        public string state;
        public void SetTrigger(string name) => state = name;
        public void Rebind() => state = null;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The host can set it.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, unlike Unity, which reports the actual screen or window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>A tap queued by the host holds for one frame.</summary>
    public static class Input
    {
        static bool down;
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        internal static void Press(Vector3 position) { down = true; mousePosition = position; }
        internal static void Clear() => down = false;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        internal float velocity;
        internal List<Collider> contacts = new List<Collider>();
    }

    public class Collider : Component { }

    /// <summary>A unit box scaled by its object's scale.</summary>
    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(l => l());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => listeners.ToList().ForEach(l => l(arg0));
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only the namespace is used (SFXmanager's using).</summary>
    public static class SceneManager { }
}
