using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Every test starts from a fresh engine and builds the objects its screen looks up, as the
// engine would load them from that screen's scene.
public abstract class Scene
{
    protected Scene ()
    {
        Engine.Reset ();
    }

    public static GameObject Make (string name, GameObject parent = null, params Type[] components)
    {
        var made = new GameObject (name, components);
        if (parent != null)
            made.transform.parent = parent.transform;
        return made;
    }

    // A UI object showing the sprite at that Resources path.
    public static GameObject Picture (string name, string sprite, GameObject parent = null)
    {
        var made = Make (name, parent, typeof (RectTransform), typeof (Image));
        made.GetComponent<Image> ().sprite = Resources.Load<Sprite> (sprite);
        return made;
    }

    // A UI object whose first child holds the text.
    public static GameObject Labelled (string name, string text, GameObject parent = null)
    {
        var made = Make (name, parent, typeof (RectTransform), typeof (Image));
        Make (name + "Text", made, typeof (Text)).GetComponent<Text> ().text = text;
        return made;
    }

    public static string Sprite (GameObject shown)
    {
        return shown.GetComponent<Image> ().sprite.name;
    }

    public static string Text (GameObject shown, int child = 0)
    {
        return shown.transform.GetChild (child).GetComponent<Text> ().text;
    }
}
