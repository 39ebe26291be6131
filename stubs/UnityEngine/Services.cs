// Stand-in for Unity's services: Debug, Screen, Application, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>Each message is one line on standard output.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("Error: " + message);
        }
    }

    /// <summary>Screen size in pixels; the host may change it.</summary>
    public static class Screen
    {
        /// <summary>
        /// These are settable in this stub. In Unity, Screen.width and Screen.height are read-only
        /// and report the real window size.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum RuntimePlatform
    {
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>
        /// This is settable and is LinuxPlayer by default. Unity's Application.platform is
        /// read-only and reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The folder named by PERSISTENT_DATA_PATH, else the game's folder under the user's local
        /// data folder (e.g. ~/.local/share/ColourShooter); created when missing.
        /// </summary>
        public static string persistentDataPath
        {
            // Unity builds this path from the company and product names and reads no environment
            // variable. Here only the variable or the fixed folder name decides it.
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(data))
                        data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                    path = Path.Combine(data, "ColourShooter");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// This only prints the URL to standard output. Unity opens it with the system's default
        /// handler, such as a browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>
    /// Saved values in persistentDataPath/PlayerPrefs.txt, one "key\ttype\tvalue" a line; read at
    /// each Get and rewritten at each Set.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string IntType = "int";
        private const string StringType = "string";

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string[] entry;
            int value;
            if (Read().TryGetValue(key, out entry) && entry[0] == IntType && int.TryParse(entry[1], out value))
                return value;
            return defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Write(key, IntType, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string[] entry;
            if (Read().TryGetValue(key, out entry) && entry[0] == StringType)
                return entry[1];
            return defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Write(key, StringType, value ?? "");
        }

        private static void Write(string key, string type, string value)
        {
            Dictionary<string, string[]> entries = Read();
            entries[key] = new[] { type, value };
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string[]> entry in entries)
                text.Append(Escape(entry.Key)).Append('\t').Append(entry.Value[0]).Append('\t').Append(Escape(entry.Value[1])).Append('\n');
            File.WriteAllText(FilePath, text.ToString());
        }

        // Key -> { type, value }.
        private static Dictionary<string, string[]> Read()
        {
            Dictionary<string, string[]> entries = new Dictionary<string, string[]>();
            string path = FilePath;
            if (!File.Exists(path))
                return entries;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 3)
                    entries[Unescape(parts[0])] = new[] { parts[1], Unescape(parts[2]) };
            }
            return entries;
        }

        // Tabs, line breaks and backslashes are written as \t, \n, \r and \\.
        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    result.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    result.Append(s[i]);
                }
            }
            return result.ToString();
        }
    }

    /// <summary>
    /// Loads PNG files shipped in the Resources folder next to the program, as Texture2D or Sprite.
    /// Loaded objects are cached by file, so repeated loads return the same objects.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();
        private static readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>"Icons/Close" reads Resources/Icons/Close.png; null if missing or T unsupported.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Root, path + ".png");
            return File.Exists(file) ? LoadFile<T>(file) : null;
        }

        /// <summary>
        /// Every PNG in the folder Resources/path, ordered by file name, or the single file
        /// path.png when there is no such folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<string> files = new List<string>();
            string folder = Path.Combine(Root, path);
            if (Directory.Exists(folder))
            {
                files.AddRange(Directory.GetFiles(folder, "*.png"));
                files.Sort((a, b) => string.CompareOrdinal(Path.GetFileName(a), Path.GetFileName(b)));
            }
            else if (File.Exists(folder + ".png"))
            {
                files.Add(folder + ".png");
            }
            List<T> result = new List<T>();
            foreach (string file in files)
            {
                T item = LoadFile<T>(file);
                if (item != null)
                    result.Add(item);
            }
            return result.ToArray();
        }

        private static T LoadFile<T>(string file) where T : Object
        {
            if (typeof(T) == typeof(Sprite))
                return LoadSprite(file) as T;
            if (typeof(T).IsAssignableFrom(typeof(Texture2D)))
                return LoadTexture(file) as T;
            return null;
        }

        private static Texture2D LoadTexture(string file)
        {
            string key = Path.GetFullPath(file);
            Texture2D texture;
            if (_textures.TryGetValue(key, out texture) && texture != null)
                return texture;
            texture = new Texture2D(2, 2);
            if (!texture.LoadImage(File.ReadAllBytes(file)))
                return null;
            texture.name = Path.GetFileNameWithoutExtension(file);
            _textures[key] = texture;
            return texture;
        }

        private static Sprite LoadSprite(string file)
        {
            string key = Path.GetFullPath(file);
            Sprite sprite;
            if (_sprites.TryGetValue(key, out sprite) && sprite != null)
                return sprite;
            Texture2D texture = LoadTexture(file);
            if (texture == null)
                return null;
            sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = texture.name;
            _sprites[key] = sprite;
            return sprite;
        }
    }
}
