// Stand-in for Unity's static services (Input, Debug, PlayerPrefs, Resources) and inspector attributes:
// plain C#, only what the game uses. The setters marked "stand-in only" are for the host and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode { None = 0, A = 97, D = 100, W = 119 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> holdOnce = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key) || holdOnce.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        // Stand-in only: the key goes down for the coming frame.
        public static void Press(KeyCode key) { down.Add(key); holdOnce.Add(key); }
        // Stand-in only: the key stays held until released.
        public static void Hold(KeyCode key, bool isHeld) { if (isHeld) held.Add(key); else held.Remove(key); }
        // Stand-in only: these touches are on the screen for the coming frame.
        public static void SetTouches(params Touch[] t) => touches = t;

        internal static void EndFrame()
        {
            down.Clear();
            holdOnce.Clear();
            touches = new Touch[0];
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    // Kept in one file, playerprefs.json, under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static bool dirty;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        static void Set<T>(string key, T value) { Values[key] = JsonSerializer.SerializeToElement(value); dirty = true; }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        public static void DeleteKey(string key) { dirty |= Values.Remove(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
            dirty = false;
        }
        internal static void Flush() { if (dirty) Save(); }
        internal static void Reload() { values = null; dirty = false; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // Reads a text file from Assets/Resources, copied beside the build.
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
            foreach (string ext in new[] { ".txt", ".csv", ".json", "" })
                if (File.Exists(Path.Combine(dir, path + ext)))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(Path.Combine(dir, path + ext)) } as T;
            return null;
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    /// <summary>
    /// The bounds are discarded in this stub, unlike Unity's RangeAttribute, which keeps them as
    /// its min and max fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum RuntimeInitializeLoadType { BeforeSceneLoad = 1 }
    // A static method run as the application starts, before the first scene's Awake (here: at Engine.Reset).
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        /// <summary>
        /// The load type is ignored here, unlike Unity, which keeps it in the attribute's loadType
        /// property.
        /// </summary>
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }
}
