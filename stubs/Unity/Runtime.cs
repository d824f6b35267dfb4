// Stand-in for the Unity engine's runtime services: Time (simulated), Random, Debug (standard error),
// Input (keys pressed through the text screen), Application, PlayerPrefs, Screen, Camera, Material,
// Animator, AudioSource, attributes, yield instructions, AsyncOperation, Android bridges (no Java here:
// calls are logged), Sprite, TextAsset, SpriteAtlas and Resources (blank placeholders for the missing
// art and prefabs; the data files shipped under the game's Resources folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.Now;
        public static float deltaTime => Engine.DeltaTime;
    }

    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>Integers: min inclusive, max exclusive (min when they are equal).</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        /// <summary>Floats: both ends inclusive.</summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        /// <summary>Every line also goes here, so a test may read what was logged.</summary>
        public static readonly List<string> Lines = new List<string>();

        private static void Write(string kind, object message)
        {
            string line = $"[{kind}] {message}";
            lock (Lines) Lines.Add(line);
            Console.Error.WriteLine(line);
        }

        public static void Log(object message) => Write("log", message);
        public static void LogWarning(object message) => Write("warning", message);
        public static void LogError(object message) => Write("error", message);
        public static void LogException(Exception e) => Write("error", e);
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T,
        U, V, W, X, Y, Z, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>True during the one frame after the key is pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void Press(KeyCode key) => down.Add(key);
        internal static void EndFrame() => down.Clear();
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.GetFullPath("save");

        /// <summary>Calls OnApplicationQuit on every script; the player loop then stops.</summary>
        public static void Quit() => Engine.Quit();
    }

    /// <summary>Kept in memory and in prefs.json in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string file => Path.Combine(Application.persistentDataPath, "prefs.json");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file)
                        ? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        /// <summary>
        /// Writes the file on every call, while Unity's PlayerPrefs keeps changes in memory until
        /// PlayerPrefs.Save or the application quits.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, Newtonsoft.Json.JsonConvert.SerializeObject(values));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here, where Unity reports the real screen size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public class Camera : Behaviour { }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The camera argument is ignored here and the rect's position is read as screen
        /// coordinates, while Unity maps the point through the camera when one is given.
        /// </summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 p = rect.position;
            Rect r = rect.rect;
            return new Rect(p.x + r.x, p.y + r.y, r.width, r.height).Contains(screenPoint);
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public void SetVector(string property, Vector4 value) => vectors[property] = value;
        public Vector4 GetVector(string property) => vectors.TryGetValue(property, out Vector4 v) ? v : default;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing here; Unity's Animator switches to the named state.
        /// </summary>
        public void Play(string stateName) { }
    }

    public class AudioSource : Behaviour { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>The player calls every static method with this attribute once, before the first scene.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : CustomYieldInstruction
    {
        public bool isDone { get; internal set; }
        public override bool keepWaiting => !isDone;
    }

    public class Mesh : Object { }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    /// <summary>No Java here: each call is logged.</summary>
    public class AndroidJavaObject : System.IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        /// <summary>
        /// Only logs the call here; Unity forwards it to a Java object.
        /// </summary>
        public void Call(string methodName, params object[] args) =>
            Debug.Log($"[android] {className}.{methodName}({string.Join(", ", args.Select(Describe))})");

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Debug.Log($"[android] {className}.{methodName}({string.Join(", ", args.Select(Describe))})");
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
                return (T)(object)new AndroidJavaObject(className + "." + methodName);
            // Any return type other than a Java object gives default here instead of a value from
            // Java.
            return default;
        }

        public void Dispose() { }

        private static string Describe(object a) =>
            a is System.Collections.IEnumerable e && !(a is string) ? "[" + string.Join(", ", e.Cast<object>()) + "]" : a?.ToString() ?? "null";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>The art is missing: a sprite is a blank placeholder with a name.</summary>
    public class Sprite : Object
    {
        internal Sprite(string name) => this.name = name;
        /// <summary>
        /// Always 100 by 100 here; Unity gives the sprite's own rectangle in its texture.
        /// </summary>
        public Rect rect => new Rect(0, 0, 100, 100);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>Where the game's output keeps its Resources folder.</summary>
        public static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path) => Load(path, typeof(GameObject));

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset)) return LoadText(path);
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object cached) && !cached.destroyed) return cached;
            Object made;
            // Any path gives a new placeholder here, while Unity's Resources.Load returns null
            // when no asset exists at that path.
            if (type == typeof(Sprite)) made = new Sprite(path);
            else if (type == typeof(U2D.SpriteAtlas)) made = new U2D.SpriteAtlas(path);
            else if (type == typeof(GameObject) || type == typeof(Transform) || type == typeof(RectTransform))
            {
                var prefab = new GameObject(path.Split('/').Last());
                prefab.Detach();
                made = type == typeof(GameObject) ? prefab : (Object)prefab.transform;
            }
            else return null;
            cache[key] = made;
            return made;
        }

        private static TextAsset LoadText(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
            string stem = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem);
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = stem };
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        private readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        internal SpriteAtlas(string name) => this.name = name;

        /// <summary>A blank placeholder named after the atlas and the sprite.</summary>
        public Sprite GetSprite(string spriteName)
        {
            if (!sprites.TryGetValue(spriteName, out Sprite s)) sprites[spriteName] = s = new Sprite(name + "/" + spriteName);
            return s;
        }
    }
}
