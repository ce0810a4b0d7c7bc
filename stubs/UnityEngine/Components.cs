// Stand-in for the Unity engine's assets and built-in components: Sprite, AudioClip, AudioSource,
// Animation, Animator, Rigidbody, Collider and Physics.Raycast, Material and MeshRenderer. What
// would be heard or seen leaves a line in Engine.records instead.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot (AudioClip clip)
        {
            Engine.Record ("PlayOneShot " + (clip != null ? clip.name : "nothing") + " on " + name);
        }
    }

    public class Animation : Behaviour
    {
        // The clip's length in seconds, as the scene sets it.
        public float length = 1;

        double endsAt = double.MinValue;

        public bool isPlaying { get { return Engine.clock < endsAt; } }

        public void Play ()
        {
            Play ("");
        }

        public void Play (string animation)
        {
            endsAt = Engine.clock + length;
            Engine.Record ("Play " + animation + " on " + name);
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger (string name)
        {
            Engine.Record ("SetTrigger " + name + " on " + this.name);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    // A sphere of the given radius around its object.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collision (GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // The nearest active collider that the ray meets within the distance; as in the engine, a
        // collider that holds the origin is not hit.
        public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 unit = direction * (1 / direction.magnitude);
            foreach (var gameObject in Engine.objects)
            {
                var collider = gameObject.GetComponent<Collider> ();
                if (collider == null || !gameObject.activeInHierarchy)
                    continue;
                Vector3 toCenter = gameObject.transform.position - origin;
                if (toCenter.magnitude <= collider.radius)
                    continue;
                float along = Vector3.Dot (toCenter, unit);
                float missSquared = Vector3.Dot (toCenter, toCenter) - along * along;
                float radiusSquared = collider.radius * collider.radius;
                if (along < 0 || missSquared > radiusSquared)
                    continue;
                float distance = along - (float) Math.Sqrt (radiusSquared - missSquared);
                if (distance <= maxDistance && distance < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = collider, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }
}
