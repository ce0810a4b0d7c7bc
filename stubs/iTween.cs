// Stand-in for the iTween tweening library: Hash, the punch tweens and Stop that the scripts call.
// A punch shakes the target's scale, position or rotation by the x, y, z amounts, dying away over
// "time" after "delay", again and again while "looptype" is "loop".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutQuad
    }

    enum Kind
    {
        Scale,
        Position,
        Rotation
    }

    Kind kind;
    Vector3 amount;
    float delay;
    float time = 1;
    bool loop;
    float elapsed;
    Vector3 applied = Vector3.zero;

    public static Hashtable Hash (params object[] args)
    {
        var hash = new Hashtable ();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void PunchScale (GameObject target, Hashtable args)
    {
        Launch (target, args, Kind.Scale);
    }

    public static void PunchPosition (GameObject target, Hashtable args)
    {
        Launch (target, args, Kind.Position);
    }

    public static void PunchRotation (GameObject target, Hashtable args)
    {
        Launch (target, args, Kind.Rotation);
    }

    // Ends the target's tweens and puts it back as it was before them.
    public static void Stop (GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween> ())
        {
            tween.Apply (Vector3.zero);
            Destroy (tween);
        }
    }

    static void Launch (GameObject target, Hashtable args, Kind kind)
    {
        var tween = target.AddComponent<iTween> ();
        tween.kind = kind;
        tween.amount = new Vector3 (Number (args, "x", 0), Number (args, "y", 0), Number (args, "z", 0));
        tween.delay = Number (args, "delay", 0);
        tween.time = Number (args, "time", 1);
        tween.loop = "loop".Equals (args["looptype"]);
    }

    static float Number (Hashtable args, string key, float unset)
    {
        return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : unset;
    }

    void Update ()
    {
        elapsed += Time.deltaTime;
        float progress = (elapsed - delay) / time;
        if (progress < 0)
            return;
        if (progress < 1)
        {
            Apply (amount * ((float) Math.Sin (progress * Math.PI * 4) * (1 - progress)));
            return;
        }
        Apply (Vector3.zero);
        if (loop)
            elapsed = delay;
        else
            Destroy (this);
    }

    // Moves the target by the change of the offset, so tweens on one target add up.
    void Apply (Vector3 offset)
    {
        Vector3 change = offset - applied;
        applied = offset;
        if (kind == Kind.Scale)
            transform.localScale = transform.localScale + change;
        else if (kind == Kind.Position)
            transform.localPosition = transform.localPosition + change;
        else
            transform.localRotation = transform.localRotation * Quaternion.Euler (change);
    }
}
