// Stand-in for the Unity engine's built-in components and assets, kept plain: no physics, rendering
// or sound output. Rigidbody only keeps its velocities, renderers and colliders keep the bounds the
// scene gives them, and audio sources print what they would play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>
        /// With a mass of 1: an impulse adds to the velocity at once, other modes over the frame.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Mass is never read, so Force acts as Acceleration would; Unity divides Force by the
            // body's mass.
            velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
        }

        public void AddTorque(Vector3 torque)
        {
            angularVelocity += torque * Time.deltaTime;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public class Collider : Component
    {
        /// <summary>
        /// In Unity a collider's bounds are read-only and follow its shape and transform; here this
        /// is a plain field that keeps what the scene set, wherever the object moves.
        /// </summary>
        public Bounds bounds;
    }

    public class MeshRenderer : Component
    {
        public Bounds bounds;
        public Material material;
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class SpriteRenderer : Component
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always a new shader with the asked name; Unity gives null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Color color = Color.white;

        public Material(Shader shader)
        {
            name = shader.name;
        }

        public void SetTexture(string name, Texture value) { _textures[name] = value; }
        public Texture GetTexture(string name) { return _textures.GetValueOrDefault(name); }
    }

    public class Texture : Object
    {
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp,
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
    }

    public class Texture2D : Texture
    {
        Color[] _pixels;

        public TextureWrapMode wrapMode;
        public FilterMode filterMode;

        public Texture2D(int width, int height)
        {
            _pixels = new Color[width * height];
        }

        /// <summary>
        /// Takes an array of any length as the new pixels; Unity wants exactly width times height
        /// colors.
        /// </summary>
        public void SetPixels(Color[] colors) { _pixels = (Color[])colors.Clone(); }
        public Color[] GetPixels() { return (Color[])_pixels.Clone(); }
        public void Apply() { }
    }

    public class Cubemap : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play() { Console.WriteLine("AudioSource " + name + ": Play " + clip?.name + (loop ? " (loop)" : "")); }
        public void Stop() { Console.WriteLine("AudioSource " + name + ": Stop"); }
        public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("AudioSource " + name + ": PlayOneShot " + oneShot.name); }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The Camera on the active object tagged MainCamera.
        /// </summary>
        public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) { Console.WriteLine("ScreenCapture: " + filename); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>
    /// Saved values, kept in memory for the life of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static int GetInt(string key) { return Values.TryGetValue(key, out var value) && value is int i ? i : 0; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static string GetString(string key) { return Values.TryGetValue(key, out var value) && value is string s ? s : ""; }
        public static void DeleteAll() { Values.Clear(); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
