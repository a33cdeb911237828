// Stand-in for Unity's Time, Debug, PlayerPrefs, Application, Resources, Screen and Input (UnityEngine); not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // Simulated: each frame adds a fixed 1/30 s.
    public static class Time
    {
        internal const float step = 1f / 30;
        internal static int frames;
        public static float time { get { return frames * step; } }
        public static float deltaTime { get { return step; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
    }

    // PlayerPrefs.txt in persistentDataPath, a line "type<TAB>key<TAB>value" each.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        public static int GetInt(string key) { return values.TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out var v) && v is string s ? s : ""; }
        /// <summary>
        /// Each Set writes the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }

        static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in values)
                sb.Append(kv.Value is int ? "int" : "string").Append('\t').Append(Escape(kv.Key)).Append('\t')
                  .Append(kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : Escape((string)kv.Value)).Append('\n');
            System.IO.File.WriteAllText(File, sb.ToString());
        }

        internal static void Load()
        {
            values.Clear();
            if (!System.IO.File.Exists(File)) return;
            foreach (var line in System.IO.File.ReadAllLines(File))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                if (p[0] == "int") values[Unescape(p[1])] = int.Parse(p[2], CultureInfo.InvariantCulture);
                else values[Unescape(p[1])] = Unescape(p[2]);
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    public enum RuntimePlatform { IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static string dataFolder = Path.GetFullPath("save");
        internal static bool quitRequested;

        /// <summary>
        /// Always Android, whatever machine runs the player.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { Directory.CreateDirectory(dataFolder); return dataFolder; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// Only sets quitRequested, unlike Unity's Quit, which ends the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
        public static void CancelQuit() { }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, GameObject> blanks = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out var o)) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (System.IO.File.Exists(file)) return new TextAsset(Path.GetFileName(path), System.IO.File.ReadAllText(file));
            // A path with no registered object and no text file gives a blank prefab named after
            // it, the same one on each call; Unity gives null for a missing resource.
            if (!blanks.TryGetValue(path, out var g)) blanks[path] = g = Player.Prefab(Path.GetFileName(path));
            return g;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 by 1280 screen, matching Camera's default aspect.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public enum KeyCode { Escape, Home, Q, W }

    // A key is down in the frame after the player's `key`.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }
}
