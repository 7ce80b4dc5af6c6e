// Stand-in for the Unity engine: logging, application, platform and settings APIs. Debug writes
// to the console, PlayerPrefs keeps values in memory, Resources.Load returns blank placeholders,
// the input devices report nothing pressed.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Everything written by Debug.Log*, for a host program to print.</summary>
        public static readonly List<string> lines = new List<string>();

        static void Write(LogType type, object message)
        {
            string line = type == LogType.Log ? Convert.ToString(message) : type + ": " + message;
            lines.Add(line);
            Console.WriteLine(line);
        }

        public static void Log(object message) => Write(LogType.Log, message);

        public static void Log(object message, Object context) => Write(LogType.Log, message);

        public static void LogWarning(object message) => Write(LogType.Warning, message);

        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);

        public static void LogError(object message) => Write(LogType.Error, message);

        public static void LogError(object message, Object context) => Write(LogType.Error, message);

        public static void LogException(Exception exception) => Write(LogType.Exception, exception);

        public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class Application
    {
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static bool isPlaying => true;

        public static bool isEditor => false;

        public static bool isWebPlayer => false;

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; } = -1;

        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");

        public static string absoluteURL => new Uri(dataPath + Path.DirectorySeparatorChar).AbsoluteUri;

        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string loadedLevelName { get; private set; } = "";

        /// <summary>Set once Quit was called; the host program stops its loop then.</summary>
        public static bool quitRequested { get; private set; }

        public static void Quit() => quitRequested = true;

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void ExternalEval(string script) { }

        /// <summary>Scenes are not loaded by the stand-in: the level name is recorded only.</summary>
        public static void LoadLevel(string name) => loadedLevelName = name;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation { isDone = true, progress = 1f };
        }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);

        public static int graphicsMemorySize => 0;

        public static string processorType => Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? "unknown";

        public static string operatingSystem => Environment.OSVersion.ToString();

        public static string deviceUniqueIdentifier => Environment.MachineName;

        public static string deviceName => Environment.MachineName;

        public static string deviceModel => "PC";

        public static DeviceType deviceType => DeviceType.Desktop;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }

        public static int GetQualityLevel() => 0;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetString(string key, string value) => values[key] = value;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteKey(string key) => values.Remove(key);

        public static void DeleteAll() => values.Clear();

        public static void Save() { }
    }

    /// <summary>No asset files ship: Load returns a blank placeholder of the asked type.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
                return new GameObject(Path.GetFileName(path), true);
            if (typeof(Component).IsAssignableFrom(type))
                return new GameObject(Path.GetFileName(path), true).AddComponent(type);
            if (type == typeof(TextAsset))
                return new TextAsset { name = Path.GetFileName(path) };
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = Path.GetFileName(path);
            return blank;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static void UnloadUnusedAssets() { }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>No input device: no key is pressed, axes rest at 0.</summary>
    public static class Input
    {
        public static bool anyKey => false;

        public static bool anyKeyDown => false;

        public static Vector3 mousePosition => Vector3.zero;

        public static bool GetKey(KeyCode key) => false;

        public static bool GetKey(string name) => false;

        public static bool GetKeyDown(KeyCode key) => false;

        public static bool GetKeyDown(string name) => false;

        public static bool GetKeyUp(KeyCode key) => false;

        public static bool GetMouseButton(int button) => false;

        public static bool GetMouseButtonDown(int button) => false;

        public static bool GetMouseButtonUp(int button) => false;

        public static bool GetButton(string name) => false;

        public static bool GetButtonDown(string name) => false;

        public static float GetAxis(string name) => 0f;

        public static float GetAxisRaw(string name) => 0f;
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    /// <summary>A headless screen of a fixed size.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1280;

        public static int height { get; private set; } = 720;

        public static float dpi => 96f;

        public static bool fullScreen { get; set; }

        public static bool lockCursor { get; set; }

        public static bool showCursor { get; set; } = true;

        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };

        public static Resolution[] resolutions => new[] { currentResolution };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;

        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) => m_Type1 = requiredComponent2;

        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) => m_Type2 = requiredComponent3;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }
}
