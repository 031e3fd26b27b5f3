// Stand-in for the Unity engine's physics, animation, audio, UI (UnityEngine.UI) and navigation
// (UnityEngine.AI) components: each keeps the state its callers set and answers from it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A ball of <c>radius</c> around the object's position; the one shape rays can hit.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    /// <summary>What the physics engine hands to OnCollisionEnter; the host makes it for the object hit.</summary>
    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
    }

    public static class Physics
    {
        /// <summary>The nearest active sphere in front of the origin along the ray, within maxDistance;
        /// a sphere that holds the origin is not hit, as in Unity.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 dir = direction * (1 / direction.magnitude);
            foreach (SphereCollider s in Host.Active().SelectMany(g => g.components.OfType<SphereCollider>()).Where(s => s.enabled))
            {
                Vector3 toCentre = s.transform.position - origin;
                float along = Vector3.Dot(toCentre, dir);
                float squaredGap = Vector3.Dot(toCentre, toCentre) - along * along;
                float halfChord = (float)Math.Sqrt(Math.Max(0, s.radius * s.radius - squaredGap));
                float entry = along - halfChord;
                if (squaredGap <= s.radius * s.radius && entry >= 0 && entry <= maxDistance && entry < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = s, distance = entry };
            }
            return hitInfo.collider != null;
        }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<AvatarIKGoal, (float weight, Vector3 position)> ik = new Dictionary<AvatarIKGoal, (float, Vector3)>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ik[goal] = (value, GetIKPosition(goal)); }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return ik.TryGetValue(goal, out var v) ? v.weight : 0; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ik[goal] = (GetIKPositionWeight(goal), goalPosition); }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return ik.TryGetValue(goal, out var v) ? v.position : Vector3.zero; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Keeps where the agent is sent and whether it is halted; there is no nav mesh to walk.</summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public bool isStopped;
        public void Stop() { isStopped = true; }
    }
}
