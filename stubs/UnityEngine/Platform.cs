// Stand-in for the engine's platform services (console only): Screen, Application, Debug, PlayerPrefs (a file), JsonUtility, SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English, French, German, Japanese, Korean, Spanish, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static float dpi = 96;

        static Screen()
        {
            var s = Environment.GetEnvironmentVariable("GAME_SCREEN")?.Split('x');
            if (s?.Length == 2 && int.TryParse(s[0], out var w) && int.TryParse(s[1], out var h)) { width = w; height = h; }
        }
    }

    public static class Application
    {
        static string _path;
        public static int targetFrameRate = -1;
        public static SystemLanguage systemLanguage =
            Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;

        public static string persistentDataPath
        {
            get
            {
                var p = _path ?? Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
            // The setter exists only in this stub; Unity's persistentDataPath is read-only.
            set => _path = value;
        }

        /// <summary>
        /// Only prints the address; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> data;

        static Dictionary<string, object> D
        {
            get
            {
                var f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (f != file)
                {
                    file = f;
                    data = File.Exists(f) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(f)) : new Dictionary<string, object>();
                }
                return data;
            }
        }

        /// <summary>
        /// Each write goes to disk at once. Unity keeps changes in memory until Save is called or
        /// the application quits.
        /// </summary>
        static void Set(string key, object v) { D[key] = v; Save(); }
        public static void Save() { var d = D; File.WriteAllText(file, JsonConvert.SerializeObject(d)); }
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, (long)value);
        public static void SetFloat(string key, float value) => Set(key, (double)value);
        public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v is long i ? (int)i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => D.TryGetValue(key, out var v) && v is double f ? (float)f : defaultValue;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Fields(),
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None,
        };

        public static string ToJson(object obj, bool prettyPrint = false) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        static bool Ok(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string)
            || (t.IsArray ? t.GetArrayRank() == 1 && Ok(t.GetElementType())
            : t.IsGenericType ? t.GetGenericTypeDefinition() == typeof(List<>) && Ok(t.GetGenericArguments()[0])
            : t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t));

        class Fields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t)
            {
                var l = t.BaseType == null ? new List<MemberInfo>() : GetSerializableMembers(t.BaseType);
                l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Ok(f.FieldType)));
                return l;
            }

            protected override JsonProperty CreateProperty(MemberInfo m, MemberSerialization ms)
            {
                var p = base.CreateProperty(m, ms);
                p.Readable = p.Writable = true;
                p.ValueProvider = new NotNull(p.ValueProvider, p.PropertyType);
                return p;
            }
        }

        class NotNull : IValueProvider
        {
            readonly IValueProvider b;
            readonly Type t;
            public NotNull(IValueProvider b, Type t) { this.b = b; this.t = t; }
            public void SetValue(object target, object value) => b.SetValue(target, value);
            public object GetValue(object target) => b.GetValue(target)
                ?? (t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true));
        }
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
        internal static string active = "";
        public static Scene GetActiveScene() => new Scene { name = active };
        /// <summary>
        /// The scene name changes at once, so GetActiveScene returns it right away. Unity loads the
        /// scene on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) { active = sceneName; Console.WriteLine("LoadScene: " + sceneName); }
    }
}
