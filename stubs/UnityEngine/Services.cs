// Stand-in for the Unity engine's static services: Time, Random, Debug, PlayerPrefs (in memory for
// the run), Application, Resources (PNG files under Resources/ beside the built library), Input,
// Screen, Handheld and WaitForSeconds.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random numbers = new System.Random ();

        public static int Range (int min, int max)
        {
            return numbers.Next (min, max);
        }
    }

    public static class Debug
    {
        public static void Log (object message)
        {
            System.Console.WriteLine (message);
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

        public static int GetInt (string key)
        {
            object value;
            return values.TryGetValue (key, out value) && value is int ? (int) value : 0;
        }

        public static void SetInt (string key, int value)
        {
            values[key] = value;
        }

        public static string GetString (string key)
        {
            return GetString (key, "");
        }

        public static string GetString (string key, string defaultValue)
        {
            object value;
            return values.TryGetValue (key, out value) && value is string ? (string) value : defaultValue;
        }

        public static void SetString (string key, string value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // The name asked for by the last LoadLevel(string); scenes are not written, so a named
        // level keeps loadedLevel as it was.
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel (int index)
        {
            // loadedLevel changes at once here, though the scene is only torn down at the end of
            // the frame. Unity changes it only once the new scene has loaded.
            loadedLevel = index;
            loadedLevelName = "";
            Debug.Log ("LoadLevel " + index);
            Engine.LeaveScene ();
        }

        public static void LoadLevel (string name)
        {
            loadedLevelName = name;
            Debug.Log ("LoadLevel " + name);
            Engine.LeaveScene ();
        }

        public static void OpenURL (string url)
        {
            Engine.Record ("OpenURL " + url);
        }

        public static void Quit ()
        {
            // Quit only adds a record, and the run goes on, whereas a built Unity player closes.
            Engine.Record ("Quit");
        }
    }

    public static class Resources
    {
        public static T Load<T> (string path) where T : Object
        {
            string folder = Path.GetDirectoryName (typeof (Resources).Assembly.Location);
            // Unlike Unity, which loads any asset type found under Resources, this stub gives null
            // for every type but Sprite. A sprite is found only as a PNG file, and its name is the
            // path's last part.
            if (typeof (T) != typeof (Sprite) || !File.Exists (Path.Combine (folder, "Resources", path + ".png")))
                return null;
            return new Sprite { name = Path.GetFileName (path) } as T;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKey (KeyCode key)
        {
            return Engine.heldKeys.Contains (key);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Handheld
    {
        public static void Vibrate ()
        {
            Engine.Record ("Vibrate");
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds (float seconds)
        {
            this.seconds = seconds;
        }
    }
}
