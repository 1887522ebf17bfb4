// Stand-in for the Unity engine (UnityEngine): objects, components, the values and the
// services that the project's scripts use. Not Unity: only what src/ calls, behaving as
// Unity does where the scripts rely on it. The frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) { go.kept = true; }
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = name;
            // Unity serializes public GUIStyle fields: they are never null on a new component.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) { f.SetValue(c, new GUIStyle()); }
            }
            components.Add(c);
            Engine.Message(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) { if (c is T t) { return t; } }
            return null;
        }

        public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }

        /// <summary>
        /// A tag not defined in the project gives null, or an empty array from
        /// FindGameObjectsWithTag, in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(o => o.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal int guiDepth;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
        internal int startFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Camera : Behaviour
    {
        public Color backgroundColor;
        /// <summary>
        /// Here the first camera found on any object is returned, whatever its tag or enabled
        /// state. Unity returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in Engine.objects)
                {
                    Camera c = o.GetComponent<Camera>();
                    if (c != null) { return c; }
                }
                return null;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class Texture : Object
    {
        public int width, height;
    }

    public sealed class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[Math.Max(1, width * height)];
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        /// <summary>
        /// Apply does nothing here. In Unity it uploads the set pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error here instead of Unity's console and player log.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }

    public enum ScreenOrientation
    {
        Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = "";
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Quit only sets the flag the host loop checks; the process keeps running until that loop
        /// ends.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// The URL is printed to standard output here rather than opened in a browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
        public static bool autorotateToPortrait = true;
        public static bool autorotateToPortraitUpsideDown = true;
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 30f;
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// The result can never equal max here, unlike Unity's float Range, which includes both
        /// ends.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static int Clamp(int v, int min, int max) { return v < min ? min : (v > max ? max : v); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color gray { get { return grey; } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }

        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < xMax && p.y >= y && p.y < yMax; }
        public override string ToString() { return string.Format("({0:F0}, {1:F0}, {2:F0}, {3:F0})", x, y, width, height); }
    }

    public sealed class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
