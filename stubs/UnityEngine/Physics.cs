// Plain stand-in for the Unity engine (not Unity's code): axis-aligned box colliders, a character
// controller on the y = 0 ground, triggers, ray casts and a navigation agent that walks straight.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        Vector3 Min => transform.position + center - size / 2;
        Vector3 Max => transform.position + center + size / 2;
        internal bool live => enabled && gameObject.activeInHierarchy && !dead;

        internal bool Overlaps(Collider o)
        {
            for (int i = 0; i < 3; i++)
                if (Min[i] >= o.Max[i] || o.Min[i] >= Max[i]) return false;
            return true;
        }

        // Another object's solid collider overlaps this one.
        internal bool Blocked() => Engine.Colliders().Any(c => !c.isTrigger && c.gameObject != gameObject && c.Overlaps(this));

        // Where the ray enters this box, or -1.
        internal float Enter(Ray ray, float max)
        {
            float near = 0, far = max;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                inside &= o > Min[i] && o < Max[i];
                if (Math.Abs(d) < 1e-6f) { if (o < Min[i] || o > Max[i]) return -1; continue; }
                float a = (Min[i] - o) / d, b = (Max[i] - o) / d;
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return inside || near > far ? -1 : near;
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        public bool isGrounded => (collisionFlags & CollisionFlags.Below) != 0;

        /// <summary>
        /// A blocked move here drops all horizontal motion rather than sliding along the wall as
        /// Unity's controller does, and the only ground is the plane y = 0.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            var from = transform.position;
            var to = from + motion;
            var bottom = to.y + center.y - size.y / 2;
            collisionFlags = bottom < 0 ? CollisionFlags.Below : CollisionFlags.None;
            if (bottom < 0) to.y -= bottom;
            transform.position = to;
            if (Blocked())
            {
                to.x = from.x;
                to.z = from.z;
                transform.position = to;
            }
            velocity = (to - from) / Time.deltaTime;
            return collisionFlags;
        }
    }

    [Flags] public enum CollisionFlags { None = 0, Below = 1, Above = 2 }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Trigger colliders are always skipped here, while Unity's default settings let ray casts
        /// hit triggers.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (var c in Engine.Colliders().Where(c => !c.isTrigger && (layerMask & 1 << c.gameObject.layer) != 0))
            {
                var d = c.Enter(ray, maxDistance);
                if (d < 0) continue;
                maxDistance = d;
                hitInfo.transform = c.transform;
            }
            return hitInfo.transform != null;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity { get; private set; }
        Vector3? destination;

        public void SetDestination(Vector3 target) { destination = target; }
        public void Warp(Vector3 newPosition) { transform.position = newPosition; }

        void FixedUpdate()
        {
            velocity = Vector3.zero;
            if (destination is not Vector3 target) return;
            var from = transform.position;
            var way = target - from;
            way.y = 0;
            var step = speed * Time.deltaTime;
            transform.position = from + (way.magnitude <= step ? way : way.normalized * step);
            if (GetComponent<Collider>() is Collider c && c.Blocked()) transform.position = from;
            else velocity = (transform.position - from) / Time.deltaTime;
        }
    }
}
