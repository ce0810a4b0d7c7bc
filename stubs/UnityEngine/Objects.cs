// Stand-in for the Unity engine's object model: Object, Component, Behaviour, MonoBehaviour,
// GameObject and Transform, with only the members the scripts call. Engine.cs is the host that
// wakes, updates and tears them down.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Objects here form a tree of GameObjects whose components Engine drives: AddComponent queues
    /// each MonoBehaviour in Engine.pending to wake on the next frame, SetActive reports changes in
    /// hierarchy activity to Engine, and RunDue advances coroutines and repeating invokes against
    /// Engine's scaled clock each frame.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; } = "";

        // As in the engine, an object is false when it is null or has been torn down.
        public static implicit operator bool (Object exists)
        {
            return exists != null && !exists.destroyed;
        }

        // Components only: nothing here destroys a whole GameObject.
        public static void Destroy (Object obj)
        {
            // Removal happens at once, so a GetComponent later in the same frame no longer finds
            // it; Unity instead delays destruction until after the current Update loop.
            if (obj is Component component)
                Engine.RemoveComponent (component);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T> ()
        {
            return owner.GetComponent<T> ();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour script && script.awoken && owner.activeInHierarchy)
                    Engine.Call (script, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool loaded, awoken, started;

        readonly List<Routine> routines = new List<Routine> ();
        readonly List<Repeating> repeating = new List<Repeating> ();

        /// <summary>
        /// Returns nothing in this stub, unlike Unity, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine (IEnumerator routine)
        {
            var running = new Routine { body = routine };
            routines.Add (running);
            running.Advance ();
        }

        public void InvokeRepeating (string methodName, float time, float repeatRate)
        {
            repeating.Add (new Repeating { method = methodName, due = Engine.clock + time, rate = repeatRate });
        }

        public void CancelInvoke (string methodName)
        {
            repeating.RemoveAll (r => r.method == methodName);
        }

        // Coroutines stop when their object is switched off.
        internal void StopRoutines ()
        {
            foreach (var routine in routines)
                routine.done = true;
            routines.Clear ();
        }

        internal void RunDue ()
        {
            foreach (var routine in routines.ToArray ())
                if (!routine.done && routine.Due)
                    routine.Advance ();
            routines.RemoveAll (r => r.done);

            foreach (var call in repeating.ToArray ())
            {
                if (repeating.Contains (call) && Engine.clock + Engine.Epsilon >= call.due)
                {
                    call.due += call.rate;
                    Engine.Call (this, call.method);
                }
            }
        }

        class Routine
        {
            public IEnumerator body;
            public bool done;
            double resumeAt;
            int yieldedOnFrame;

            // A routine waits at least until the next frame, and for WaitForSeconds in scaled time.
            public bool Due
            {
                get { return Engine.frameCount > yieldedOnFrame && Engine.clock + Engine.Epsilon >= resumeAt; }
            }

            public void Advance ()
            {
                if (!body.MoveNext ())
                {
                    done = true;
                    return;
                }
                var wait = body.Current as WaitForSeconds;
                resumeAt = Engine.clock + (wait != null ? wait.seconds : 0);
                yieldedOnFrame = Engine.frameCount;
            }
        }

        class Repeating
        {
            public string method;
            public double due;
            public float rate;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component> ();
        bool active = true;

        public string tag { get; set; } = "Untagged";

        public Transform transform { get; private set; }

        // Host's part: an object of the scene being built, with the components of the given types.
        // Including typeof(RectTransform) gives it a RectTransform, as a UI object has.
        public GameObject (string name, params Type[] componentTypes)
        {
            this.name = name;
            transform = Array.IndexOf (componentTypes, typeof (RectTransform)) >= 0 ? new RectTransform () : new Transform ();
            transform.owner = this;
            components.Add (transform);
            Engine.objects.Add (this);
            foreach (var type in componentTypes)
                if (type != typeof (RectTransform))
                    AddComponent (type);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find (string name)
        {
            // Matches the whole name only; Unity's Find also accepts a path with "/" separators,
            // which this stub compares as a plain name.
            return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindWithTag (string tag)
        {
            return Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
        }

        public void SetActive (bool value)
        {
            if (active == value)
                return;
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy)
                Engine.ActivationChanged (this, !wasActive);
        }

        public T GetComponent<T> ()
        {
            foreach (var component in components)
                if (component is T found)
                    return found;
            return default (T);
        }

        public T[] GetComponents<T> ()
        {
            var found = new List<T> ();
            foreach (var component in components)
                if (component is T match)
                    found.Add (match);
            return found.ToArray ();
        }

        // Host's part: a component added this way wakes at the start of the next frame, as the
        // components of a loaded scene do, once the scene has wired its fields.
        public T AddComponent<T> () where T : Component
        {
            return (T) AddComponent (typeof (T));
        }

        public Component AddComponent (Type type)
        {
            var component = (Component) Activator.CreateInstance (type);
            component.owner = this;
            components.Add (component);
            if (component is MonoBehaviour script)
                Engine.pending.Add (script);
            return component;
        }

        // Host's part: what input, physics and animations send, such as OnMouseDown,
        // OnTriggerEnter(Collider), OnCollisionEnter(Collision) and OnAnimationEnd.
        public void SendMessage (string methodName, object value = null)
        {
            if (!activeInHierarchy)
                return;
            // A component without the named method is skipped silently here, whereas Unity's
            // SendMessage by default logs an error when no component receives the message.
            foreach (var component in components.ToArray ())
                if (component is MonoBehaviour script && script.awoken)
                    Engine.Call (script, methodName, value);
        }
    }

    // Positions and rotations compose down the hierarchy; scale is kept per object only.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform> ();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3 (1, 1, 1);

        // Setting the parent keeps the world position and rotation, as in the engine.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (parentTransform != null)
                    parentTransform.children.Remove (this);
                parentTransform = value;
                if (value != null)
                    value.children.Add (this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild (int index)
        {
            return children[index];
        }

        public Vector3 TransformDirection (Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public class RectTransform : Transform
    {
    }
}
