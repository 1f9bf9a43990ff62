// Stand-in for the Unity engine: boxes, rays and rigid bodies, with no gravity and no collision response.
using System;

namespace UnityEngine
{
    // A unit cube scaled by localScale around the position.
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal float Low(int axis)
        {
            return transform.position[axis] - Math.Abs(transform.localScale[axis]) / 2;
        }

        internal float High(int axis)
        {
            return transform.position[axis] + Math.Abs(transform.localScale[axis]) / 2;
        }

        // Touching faces do not count.
        internal bool Overlaps(Collider other)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (Low(axis) >= other.High(axis) || other.Low(axis) >= High(axis))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        /// <summary>
        /// Adds force times Time.deltaTime over mass to velocity at once. Unity's default force
        /// mode uses the fixed physics step at the next physics update.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity += force * Time.deltaTime / mass;
        }
    }

    // Looks straight down: a screen point (x, y) names the floor point (x, z).
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Array.Find(Object.FindObjectsOfType<Camera>(), c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, transform.position.y, position.y), -Vector3.up);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        /// <summary>
        /// Keeps the direction as given, whereas Unity's Ray normalizes it. Here, enter and
        /// maxDistance in Raycast count in lengths of the direction.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public struct LayerMask
    {
        int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int mask)
        {
            return new LayerMask { m_Mask = mask };
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Tests every layer with mask -1, whereas Unity's overload without a mask skips the Ignore
        /// Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out RaycastHit hit, maxDistance, -1);
        }

        // A box that holds the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0)
                {
                    continue;
                }
                float enter = 0, exit = maxDistance;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float from = ray.origin[axis], step = ray.direction[axis];
                    bool within = from > c.Low(axis) && from < c.High(axis);
                    inside &= within;
                    if (step == 0)
                    {
                        exit = within ? exit : -1;
                        continue;
                    }
                    float a = (c.Low(axis) - from) / step, b = (c.High(axis) - from) / step;
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                if (!inside && enter <= exit && (hit.collider == null || enter < (hit.point - ray.origin).magnitude))
                {
                    hit.point = ray.origin + ray.direction * enter;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }
}
