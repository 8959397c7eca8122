// A plain stand-in for the Unity engine, not Unity itself: rays against axis-aligned box colliders
// and rigidbodies that take impulses. There is no physics simulation.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    [Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new() { value = value };
    }

    public enum ForceMode
    {
        Impulse,
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>
        /// The nearest enabled collider of an active object on the mask, within the distance. A
        /// collider that holds the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var found = false;
            direction = direction.normalized;
            if (direction == Vector3.zero) return false;

            foreach (var collider in EngineHost.FindAll<Collider>())
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                if (collider.Intersect(origin, direction, out var distance, out var normal) &&
                    distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { point = origin + direction * distance, normal = normal, distance = distance, collider = collider };
                    found = true;
                }
            }
            return found;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;

        internal abstract bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal);
    }

    /// <summary>
    /// A box of the given size around the object's position plus center, kept axis-aligned.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            var middle = transform.position + center;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            distance = 0f;
            normal = Vector3.zero;
            for (var axis = 0; axis < 3; axis++)
            {
                float o = origin[axis], d = direction[axis], min = middle[axis] - size[axis] / 2f, max = middle[axis] + size[axis] / 2f;
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < min || o > max) return false;
                    continue;
                }

                float near = ((d > 0f ? min : max) - o) / d, far = ((d > 0f ? max : min) - o) / d;
                if (near > enter)
                {
                    enter = near;
                    normal = new Vector3(axis == 0 ? -Math.Sign(d) : 0f, axis == 1 ? -Math.Sign(d) : 0f, axis == 2 ? -Math.Sign(d) : 0f);
                }
                exit = Math.Min(exit, far);
                if (enter > exit) return false;
            }
            distance = enter;
            return enter >= 0f;
        }
    }

    /// <summary>
    /// What a collision message carries; contacts come from the host, not from a simulation.
    /// </summary>
    public class Collision
    {
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        /// <summary>
        /// Changes the velocity as an impulse does: by force / mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }
}
