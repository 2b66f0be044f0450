// Plain stand-in for the Unity engine: Application, Screen, SystemInfo, PlayerPrefs and Analytics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Application, screen, device and preference settings kept in settable statics and a JSON file
    /// under the temp folder, plus analytics that only logs.
    /// </summary>
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class Application
    {
        public static List<string> OpenedUrls = new List<string>();

        static string persistent = Path.Combine(Path.GetTempPath(), "unity-standin", "data");
        static string cache = Path.Combine(Path.GetTempPath(), "unity-standin", "cache");

        static Application()
        {
            Engine.OnReset += () => OpenedUrls.Clear();
        }

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(persistent); return persistent; }
            set { persistent = value; }
        }

        public static string temporaryCachePath
        {
            get { Directory.CreateDirectory(cache); return cache; }
            set { cache = value; }
        }

        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string productName { get; set; } = "App";
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.example.app";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>
        /// Records and logs the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        static ScreenOrientation requested = ScreenOrientation.Portrait;
        static ScreenOrientation held = ScreenOrientation.Portrait;

        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;

        public static ScreenOrientation orientation
        {
            // While AutoRotation is requested, this reports the last fixed orientation that was
            // set, not the device's actual one as in Unity.
            get { return requested == ScreenOrientation.AutoRotation ? held : requested; }
            set
            {
                requested = value;
                if (value != ScreenOrientation.AutoRotation)
                {
                    held = value;
                }
            }
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Phone";
        public static string operatingSystem { get; set; } = "Android OS";
        public static string deviceUniqueIdentifier { get; set; } = "0123456789abcdef";
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedFrom;

        static PlayerPrefs()
        {
            Engine.OnReset += () => loadedFrom = null;
        }

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Store Data
        {
            get
            {
                string path = FilePath;
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        static void Put<T>(Dictionary<string, T> into, string key, T value)
        {
            DeleteKey(key);
            into[key] = value;
            // Every set or delete writes the whole JSON file at once, whereas Unity keeps changes
            // in memory until Save or quit.
            Save();
        }

        public static void SetInt(string key, int value) { Put(Data.ints, key, value); }
        public static void SetFloat(string key, float value) { Put(Data.floats, key, value); }
        public static void SetString(string key, string value) { Put(Data.strings, key, value ?? ""); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Data.ints.Remove(key) | Data.floats.Remove(key) | Data.strings.Remove(key))
            {
                Save();
            }
        }

        public static void DeleteAll()
        {
            loadedFrom = FilePath;
            store = new Store();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled,
        TooManyItems,
        SizeLimitReached,
        TooManyRequests,
        InvalidData,
        UnsupportedPlatform
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // Sends nothing; the event is only logged and Ok is always returned.
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + ": " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            Debug.Log("Analytics: " + customEventName + " {" + data + "}");
            return AnalyticsResult.Ok;
        }
    }
}
