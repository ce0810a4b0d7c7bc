// Stand-in for the Unity engine's player loop: the host's part that the example, the tests and
// any run use in place of the engine. It wakes the objects of the scene being built, runs frames
// (Start, Update, coroutines, InvokeRepeating), tears a scene down after Application.LoadLevel,
// holds keys for Input.GetKey, keeps a record of what shows nothing here, and starts afresh.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const double Epsilon = 1e-3;

        internal static readonly List<GameObject> objects = new List<GameObject> ();
        internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour> ();
        static readonly HashSet<GameObject> leaving = new HashSet<GameObject> ();
        static readonly List<KeyValuePair<double, Action>> later = new List<KeyValuePair<double, Action>> ();
        internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode> ();

        // Scaled time, which Time.timeScale holds at 0, and real time.
        internal static double clock, realtime;
        // Frames begun so far: the current one during a frame, the last one between frames.
        internal static int frameCount;

        // What OpenURL, Quit, Vibrate, PlayOneShot, SetTrigger and Animation.Play did, in order.
        public static readonly List<string> records = new List<string> ();

        // Raised by Reset, for the stand-ins that keep state of their own.
        internal static event Action Resetting;

        // Runs one frame of the given length in seconds.
        public static void Frame (float seconds = 0.02f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            frameCount++;
            Wake ();
            var scripts = Scripts ();
            foreach (var script in scripts)
            {
                if (Running (script) && !script.started)
                {
                    script.started = true;
                    Call (script, "Start");
                }
            }
            foreach (var script in scripts)
                if (Running (script) && script.started)
                    Call (script, "Update");
            foreach (var script in scripts)
                if (!script.destroyed && script.gameObject.activeInHierarchy)
                    script.RunDue ();
            foreach (var due in later.Where (l => realtime + Epsilon >= l.Key).ToList ())
            {
                later.Remove (due);
                due.Value ();
            }
            if (leaving.Count > 0)
                TearDown (leaving.ToList ());
            clock += Time.deltaTime;
            realtime += seconds;
        }

        // Runs frames for the given number of real seconds, the first and the last included.
        public static void Run (float seconds, float frame = 0.02f)
        {
            double end = realtime + seconds;
            while (realtime <= end + Epsilon)
                Frame (frame);
        }

        public static void Hold (KeyCode key)
        {
            heldKeys.Add (key);
        }

        public static void Release (KeyCode key)
        {
            heldKeys.Remove (key);
        }

        // A fresh start: the scene gone, PlayerPrefs emptied, time, keys and records reset.
        public static void Reset ()
        {
            TearDown (objects.ToList ());
            pending.Clear ();
            leaving.Clear ();
            later.Clear ();
            heldKeys.Clear ();
            records.Clear ();
            PlayerPrefs.values.Clear ();
            clock = realtime = 0;
            frameCount = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
            if (Resetting != null)
                Resetting ();
        }

        internal static void Record (string what)
        {
            records.Add (what);
            Debug.Log (what);
        }

        // Runs the action on the first frame that starts after the given real seconds.
        internal static void After (float seconds, Action action)
        {
            later.Add (new KeyValuePair<double, Action> (realtime + seconds, action));
        }

        // The current scene is torn down at the end of the frame; objects made later stay.
        internal static void LeaveScene ()
        {
            leaving.UnionWith (objects);
        }

        internal static void Call (MonoBehaviour script, string method, object value = null)
        {
            var found = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found == null)
                return;
            var arguments = found.GetParameters ().Length == 0 ? null : new[] { value };
            found.Invoke (script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        internal static void ActivationChanged (GameObject root, bool nowActive)
        {
            foreach (var gameObject in Subtree (root).ToList ())
            {
                foreach (var script in gameObject.components.OfType<MonoBehaviour> ().ToList ())
                {
                    if (!script.loaded)
                        continue;
                    if (nowActive)
                        Activate (script);
                    else
                    {
                        if (script.awoken && script.enabled)
                            Call (script, "OnDisable");
                        script.StopRoutines ();
                    }
                }
            }
        }

        internal static void RemoveComponent (Component component)
        {
            component.owner.components.Remove (component);
            component.destroyed = true;
            if (component is MonoBehaviour script)
                pending.Remove (script);
        }

        static bool Running (MonoBehaviour script)
        {
            return !script.destroyed && script.awoken && script.enabled && script.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Scripts ()
        {
            return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
        }

        static IEnumerable<GameObject> Subtree (GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children)
            {
                if (!child.gameObject.activeSelf)
                    continue;
                foreach (var below in Subtree (child.gameObject))
                    yield return below;
            }
        }

        static void Wake ()
        {
            var waking = pending.ToList ();
            pending.Clear ();
            foreach (var script in waking)
                script.loaded = true;
            foreach (var script in waking)
                if (!script.destroyed && !script.awoken && script.gameObject.activeInHierarchy)
                    Activate (script);
        }

        // Awake the first time its object is active, then OnEnable while the script is enabled.
        static void Activate (MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Call (script, "Awake");
            }
            if (script.enabled)
                Call (script, "OnEnable");
        }

        static void TearDown (List<GameObject> scene)
        {
            leaving.Clear ();
            foreach (var gameObject in scene)
            {
                if (gameObject.destroyed)
                    continue;
                if (gameObject.activeInHierarchy)
                    foreach (var script in gameObject.components.OfType<MonoBehaviour> ().ToList ())
                        if (script.awoken && script.enabled)
                            Call (script, "OnDisable");
            }
            foreach (var gameObject in scene)
            {
                gameObject.destroyed = true;
                foreach (var component in gameObject.components)
                    component.destroyed = true;
                objects.Remove (gameObject);
            }
        }
    }
}
