// Stand-in for the game engine's runtime services (not the engine): Time, Application and scene
// loading, PlayerPrefs, Resources, Input, Debug, SystemInfo, QualitySettings and the attributes
// that the scripts carry. What the host sets (device, language, keys) comes from Host.cs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public enum RuntimePlatform { WindowsEditor, OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

    public enum SystemLanguage
    {
        Arabic, Chinese, Dutch, English, French, German, Italian, Japanese, Korean, Portuguese,
        Russian, Spanish, Turkish, Unknown
    }

    public sealed class AsyncOperation
    {
        internal string scene;
        internal bool additive;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return EngineHost.platform; } }
        public static SystemLanguage systemLanguage { get { return EngineHost.systemLanguage; } }

        // The level changes at the end of the frame.
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void LoadLevel(int index) { LoadLevel(Engine.SceneName(index)); }

        public static AsyncOperation LoadLevelAsync(string name) { return Queue(name, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return Queue(Engine.SceneName(index), false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Queue(name, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Queue(Engine.SceneName(index), true); }

        static AsyncOperation Queue(string scene, bool additive)
        {
            AsyncOperation op = new AsyncOperation { scene = scene, additive = additive };
            Engine.loads.Add(op);
            return op;
        }

        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process. Nothing is written to
        /// disk as the engine's PlayerPrefs does, and DeleteAll simply clears it.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // Resources.Load("a/b") reads Resources/a/b.* beside the build output.
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir))
                return null;
            // The first file matching the name comes back as a TextAsset holding its text,
            // whatever its extension. The engine would give an object of the asset's own type.
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            return null;
        }
    }

    public enum KeyCode
    {
        None, Escape, Space, LeftShift, E, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetButton(string buttonName)
        {
            // Only "Jump" is mapped, to Space, and any other name gives false. The engine instead
            // raises an error for a button that is not set up.
            return buttonName == "Jump" && GetKey(KeyCode.Space);
        }

        public static float GetAxis(string axisName)
        {
            // Each axis jumps straight to -1, 0 or 1, and opposite keys held together cancel to 0.
            // An unknown axis name gives 0, where the engine raises an error.
            if (axisName == "Horizontal")
                return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
            if (axisName == "Vertical")
                return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
            return 0;
        }

        static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1 : 0; }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Log.Add(message == null ? "Null" : message.ToString()); }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get { return EngineHost.systemMemorySize; } }
        public static int processorCount { get { return EngineHost.processorCount; } }
        public static int graphicsMemorySize { get { return EngineHost.graphicsMemorySize; } }
    }

    public static class QualitySettings
    {
        internal const int DefaultLevel = 5;
        internal static int level = DefaultLevel;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
