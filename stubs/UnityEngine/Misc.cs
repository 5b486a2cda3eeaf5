// Stand-in for the Unity engine (UnityEngine): Application, Debug, PlayerPrefs, Resources, WWW, GUI, Handheld, SystemInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unity also has ReachableViaCarrierDataNetwork, which this stub lacks.
    /// </summary>
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static readonly string defaultDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
        static string dataPath = defaultDataPath;

        /// Settable by the host (stand-in); the folder is created when set or first read.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; Directory.CreateDirectory(dataPath); }
        }
        /// Settable by the host (stand-in); default NotReachable (no internet here).
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;

        /// Stand-in only: the scenes "in the build", for levelCount and level indexes. LoadLevel of an unknown name appends it.
        public static string[] levelNames { get; set; } = new string[0];
        public static int levelCount => levelNames.Length;
        public static string loadedLevelName { get; internal set; } = "";

        /// Carried out at the end of the current frame (see Host.SceneLoader).
        public static void LoadLevel(string name) => Engine.RequestLoad(name);

        /// <summary>
        /// Only prints the URL, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[Application.OpenURL] " + url);
        /// <summary>
        /// Only prints and the process keeps running, whereas a Unity player closes.
        /// </summary>
        public static void Quit() => Console.WriteLine("[Application.Quit]");
        /// Writes an empty file (nothing is rendered); a relative name goes under persistentDataPath.
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            File.WriteAllBytes(path, new byte[0]);
        }

        internal static void Reset()
        {
            internetReachability = NetworkReachability.NotReachable;
            levelNames = new string[0];
            loadedLevelName = "";
            PlayerPrefs.Unload();
            Resources.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + (message ?? "Null"));
        public static void LogError(object message) => Console.WriteLine("Error: " + (message ?? "Null"));
        internal static void LogException(Exception exception) => Console.WriteLine(exception.GetType().FullName + ": " + exception.Message + "\n" + exception.StackTrace);
        /// <summary>
        /// Draws nothing, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// Kept in persistentDataPath/shared_prefs/PlayerPrefs.txt (a folder of its own, as on the device, so the game's
    /// clean-up of its data files leaves it alone); loaded on first use after the path changes, written on each change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        const string FileName = "shared_prefs/PlayerPrefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, FileName);
                if (values != null && loadedFrom == file) return values;
                values = new Dictionary<string, string>();
                loadedFrom = file;
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }
        internal static void Unload() { values = null; loadedFrom = null; }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            string file = Path.Combine(Application.persistentDataPath, FileName);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, sb.ToString());
        }
    }

    /// Reads AppContext.BaseDirectory/Resources/ (the game's src/Resources copied there). Paths are matched without
    /// extension and case-insensitively; the file's extension decides the asset (see Make).
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        internal static void Clear() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = (path.ToLowerInvariant(), systemTypeInstance);
            if (cache.TryGetValue(key, out var hit) && hit) return hit;
            string file = FindFile(path, systemTypeInstance);
            var asset = file == null ? null : Make(file, systemTypeInstance);
            if (asset != null) { asset.name = Path.GetFileNameWithoutExtension(file); cache[key] = asset; }
            return asset;
        }
        /// <summary>
        /// Frees nothing and returns nothing, whereas Unity returns an AsyncOperation; cached
        /// assets stay until Clear, which Application.Reset calls.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static string FindFile(string path, Type type)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            var parts = path.Replace('\\', '/').Trim('/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir)) return null;
                string next = null;
                foreach (var d in Directory.GetDirectories(dir))
                    if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
                if (next == null) return null;
                dir = next;
            }
            if (!Directory.Exists(dir)) return null;
            string last = parts[parts.Length - 1];
            string found = null;
            foreach (var f in Directory.GetFiles(dir))
            {
                if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                if (!string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase)) continue;
                if (type == typeof(Object) || KindOf(f) == null || type.IsAssignableFrom(KindOf(f))) return f;
                found ??= f;
            }
            return found;
        }

        static Type KindOf(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg": return typeof(Texture2D);
                case ".ttf": case ".otf": case ".fontsettings": return typeof(Font);
                case ".mat": return typeof(Material);
                case ".wav": case ".mp3": case ".ogg": return typeof(AudioClip);
                case ".txt": case ".xml": case ".json": case ".bytes": case ".csv": case ".html": case ".htm": case ".yaml": return typeof(TextAsset);
                default: return null;
            }
        }

        /// Asked type first (Material, Font, Texture, TextAsset, AudioClip); for untyped loads, by extension (unknown: TextAsset).
        static Object Make(string file, Type type)
        {
            Type kind = type != typeof(Object) ? type : KindOf(file) ?? typeof(TextAsset);
            // Font, Material and AudioClip come back empty, with nothing taken from the file; only
            // TextAsset and textures read its bytes.
            if (kind == typeof(Material)) return new Material((Shader)null);
            if (kind == typeof(Font)) return new Font();
            if (kind == typeof(AudioClip)) return new AudioClip();
            if (kind == typeof(TextAsset)) return new TextAsset { data = File.ReadAllBytes(file) };
            if (kind == typeof(Texture) || kind == typeof(Texture2D)) { var t = new Texture2D(0, 0); t.LoadImage(File.ReadAllBytes(file)); return t; }
            return null;
        }
    }

    /// Real HTTP (HttpClient) in the background; isDone turns true when finished. Yield it in a coroutine to wait.
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        byte[] data;
        string err;

        public WWW(string url)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    using var resp = await client.GetAsync(url).ConfigureAwait(false);
                    data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                catch (Exception e) { err = e.InnerException?.Message ?? e.Message; data = new byte[0]; }
            });
        }

        internal bool isDone => task.IsCompleted;
        public string error => isDone ? err : null;
        public byte[] bytes => isDone ? data : new byte[0];
        public string text => isDone && data != null ? Encoding.UTF8.GetString(data) : "";

        public static string EscapeURL(string s) => System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8);
    }

    public static class GUI
    {
        public static int depth { get; set; }
        public static Color color { get; set; } = Color.white;
        /// Draws nothing.
        public static void DrawTexture(Rect position, Texture image) { }
        internal static void Reset() { depth = 0; color = Color.white; }
    }

    /// <summary>
    /// Unity's enum has Full, Minimal, CancelOnInput and Hidden, so CancelOnInput's underlying
    /// number differs here.
    /// </summary>
    public enum FullScreenMovieControlMode { CancelOnInput }
    public static class Handheld
    {
        /// No device: prints and returns at once.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Console.WriteLine("[Handheld.PlayFullScreenMovie] " + path + " (" + controlMode + ")");
            return true;
        }
    }

    /// <summary>
    /// Unity's DeviceType also has Unknown, Handheld and Console, so Desktop's underlying number
    /// differs here.
    /// </summary>
    public enum DeviceType { Desktop }
    public static class SystemInfo
    {
        /// This machine's model as its firmware names it, else its host name.
        public static string deviceModel => File.Exists("/sys/class/dmi/id/product_name") ? File.ReadAllText("/sys/class/dmi/id/product_name").Trim() : Environment.MachineName;
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
    }

    /// <summary>
    /// Has no fields, unlike Unity's Touch, which carries finger id, position and phase.
    /// </summary>
    public struct Touch { }
}
