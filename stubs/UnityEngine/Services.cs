// Stand-in for the Unity engine's services: PlayerPrefs (kept in a file), Application, Screen,
// Debug, Input and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Saved ints, kept in PlayerPrefs.txt beside the program so that they survive a restart.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                return values;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value)); }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        /// <summary>The last address handed to the device's browser.</summary>
        public static string openedURL;

        /// <summary>Records the level and removes every object not kept by DontDestroyOnLoad; the host
        /// builds the level's objects, as the scene file would.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Host.Unload();
        }

        public static void OpenURL(string url) { openedURL = url; }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public static class Debug
    {
        /// <summary>Every line logged; errors start with "Error: " and are also written to stderr.</summary>
        public static readonly List<string> lines = new List<string>();

        public static void Log(object message) { lines.Add(message.ToString()); }

        public static void LogError(object message)
        {
            lines.Add("Error: " + message);
            Console.Error.WriteLine("Error: " + message);
        }

        /// <summary>Draws in the editor's scene view, which this host does not have.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>This host has no keyboard, so no key is ever released.</summary>
        public static bool GetKeyUp(KeyCode key) { return false; }
    }

    public class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height) { }
    }
}
