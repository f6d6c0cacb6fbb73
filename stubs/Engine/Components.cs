// Stand-in for the game engine's built-in components (not the engine, not a renderer, physics
// engine or audio mixer): they keep what the scripts set and read. The world has one collider of
// its own, the ground plane y = 0, which Physics.Raycast hits and CharacterController stands on.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Nothing plays in this stub: isPlaying stays true until Pause or Stop, whereas in Unity
        /// it turns false on its own when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name)
        {
            float v;
            return floats.TryGetValue(name, out v) ? v : 0;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                // An unknown name gets a new state here, while Unity returns null for a clip the
                // component does not hold.
                if (!states.TryGetValue(name, out state))
                    states[name] = state = new AnimationState();
                return state;
            }
        }

        public void CrossFade(string animation) { playing = animation; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Renderer : Component { }

    public class Sprite : Object { }

    public class Rigidbody : Component { }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Returns nothing and collides only with the ground plane, unlike Unity's Move, which
        /// returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            if (p.y < 0)
                p.y = 0;
            transform.position = p;
        }
    }

    public struct WheelHit
    {
        public Vector3 point;
    }

    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
        public float steerAngle;
        public float rpm;

        public bool GetGroundHit(out WheelHit hit)
        {
            RaycastHit ray;
            bool grounded = Physics.Raycast(transform.TransformPoint(center), -transform.up, out ray, suspensionDistance + radius);
            hit = new WheelHit { point = ray.point };
            return grounded;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = Vector3.Normalize(direction);
            if (origin.y < 0 || d.y >= 0)
                return false;
            float distance = origin.y / -d.y;
            if (distance > maxDistance)
                return false;
            hitInfo.point = origin + d * distance;
            return true;
        }
    }
}
