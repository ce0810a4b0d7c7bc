// Stand-in for the Unity engine's UI and event types: Image, Text and Button (UnityEngine.UI),
// UnityEvent and UnityAction (UnityEngine.Events), and the namespaces the scripts name in using
// lines only.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color (1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0> (T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>> ();

        public void AddListener (UnityAction<T0> call)
        {
            listeners.Add (call);
        }

        public void RemoveListener (UnityAction<T0> call)
        {
            listeners.Remove (call);
        }

        public void Invoke (T0 arg0)
        {
            foreach (var listener in listeners.ToArray ())
                listener (arg0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.Advertisements
{
}
