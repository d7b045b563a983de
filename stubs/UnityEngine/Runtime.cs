// Stand-in for the Unity engine (a host, not rebuilt): time, log, prefs, application, resources,
// input, GUI and the Android bridge, of which there is none here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Host.Log.Add("" + message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs are kept only in memory and are lost when the process ends, while Unity writes
        /// them to persistent storage.
        /// </summary>
        private static readonly Dictionary<string, object> prefs_ = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs_.ContainsKey(key); }
        public static void SetInt(string key, int value) { prefs_[key] = value; }
        public static void SetString(string key, string value) { prefs_[key] = value; }
        public static void DeleteAll() { prefs_.Clear(); }

        public static string GetString(string key, string default_value)
        {
            object value;
            return prefs_.TryGetValue(key, out value) ? (string)value : default_value;
        }
    }

    public static class Application
    {
        // Scenes are not built: the level asked for is recorded and logged.
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("LoadLevel " + name);
        }

        /// <summary>
        /// No browser is opened: the address is only recorded and logged, where Unity would open
        /// it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.Url = url;
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs_ = new Dictionary<string, GameObject>();

        // A text file under Resources/ gives a TextAsset, "Audio/..." a blank clip, any other path a
        // prefab named after its last part, carrying the component of that name where one exists.
        public static Object Load(string path)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder, last + ".*"))
                    return new TextAsset { name = last, text = File.ReadAllText(file) };
            if (path.StartsWith("Audio/")) return new AudioClip { name = last };
            GameObject prefab;
            if (!prefabs_.TryGetValue(path, out prefab))
            {
                prefab = prefabs_[path] = Host.Prefab(last);
                foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type type = assembly.GetType(last);
                    if (type != null && type.IsSubclassOf(typeof(Component)) && !type.IsAbstract) prefab.AddComponent(type);
                }
            }
            return prefab;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> keys_down_ = new HashSet<KeyCode>();
        internal static bool button_held_;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) { return keys_down_.Contains(key); }
        /// <summary>
        /// Only button 0 can ever read as held, while Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && button_held_; }
    }

    public static class GUI
    {
        /// <summary>
        /// Never reports a click and only records the caption, unlike Unity, which returns true on
        /// the frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            Host.Labels.Add(text);
            return false;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        private readonly string class_name_;

        public AndroidJavaObject(string class_name)
        {
            class_name_ = class_name;
        }

        public T GetStatic<T>(string field)
        {
            Debug.Log("No Android here: " + class_name_ + "." + field + " is not read");
            return default(T);
        }

        public void CallStatic(string method, params object[] args)
        {
            Debug.Log("No Android here: " + class_name_ + "." + method + " is not called");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string class_name) : base(class_name) { }
    }
}
