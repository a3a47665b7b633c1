// Stand-in for the Unity engine's physics queries and NavMesh: colliders are world axis-aligned
// boxes, written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }

        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        public Vector3 ClosestPoint(Vector3 p) => Vector3.Max(min, Vector3.Min(max, p));

        /// <summary>Slab test; distance is where the ray enters the box.</summary>
        public bool IntersectRay(Ray ray, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far && far >= 0;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Only point and collider are filled in; there is no distance or normal, which Unity's
        /// RaycastHit gives.
        /// </summary>
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);

        /// <summary>The world box around a local box of these extents, turned with the transform.</summary>
        protected Bounds Box(Vector3 extents)
        {
            Quaternion q = transform.rotation;
            Vector3 x = q * Vector3.right, y = q * Vector3.up, z = q * Vector3.forward;
            var e = new Vector3(
                Math.Abs(x.x) * extents.x + Math.Abs(y.x) * extents.y + Math.Abs(z.x) * extents.z,
                Math.Abs(x.y) * extents.x + Math.Abs(y.y) * extents.y + Math.Abs(z.y) * extents.z,
                Math.Abs(x.z) * extents.x + Math.Abs(y.z) * extents.y + Math.Abs(z.z) * extents.z);
            return new Bounds(transform.position + q * center, e * 2);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => Box(size / 2);
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public override Bounds bounds => Box(new Vector3(radius, Math.Max(height / 2, radius), radius));
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(origin, direction, out hit, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);

        /// <summary>Nearest enabled collider on an active object; a box that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            var ray = new Ray(origin, direction);
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Host.components.OfType<Collider>().Where(c => !c.destroyed && c.gameObject.activeInHierarchy).ToList())
            {
                Bounds b = c.bounds;
                if (!b.Contains(origin) && b.IntersectRay(ray, out float d) && d <= best)
                {
                    best = d;
                    hit = new RaycastHit { point = ray.GetPoint(d), collider = c };
                }
            }
            return hit.collider != null;
        }

        /// <summary>Moves each non-kinematic body by its velocity, then ground friction (the default material's 0.6) slows it horizontally to rest.</summary>
        internal static void Simulate(float deltaTime)
        {
            foreach (Rigidbody rb in Host.components.OfType<Rigidbody>().Where(r => !r.destroyed && !r.isKinematic && r.gameObject.activeInHierarchy).ToList())
            {
                // Nothing adds gravity or tests for collisions, whereas Unity by default pulls a
                // non-kinematic body down at 9.81 units per second squared. Vertical velocity is
                // kept as it is, and the friction below acts whether or not the body touches
                // anything.
                rb.transform.position += rb.velocity * deltaTime;
                Vector3 v = rb.velocity, horizontal = new Vector3(v.x, 0, v.z);
                float speed = horizontal.magnitude;
                if (speed > 0)
                    rb.velocity = horizontal * (Math.Max(0, speed - 0.6f * 9.81f * deltaTime) / speed) + new Vector3(0, v.y, 0);
            }
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        internal static readonly List<Bounds> areas = new List<Bounds>();

        /// <summary>Host side: the scene registers a walkable box.</summary>
        public static void AddArea(Bounds area) => areas.Add(area);

        /// <summary>
        /// The areaMask argument is ignored, and a point inside a box comes back unchanged instead
        /// of being moved onto a walkable surface as Unity's NavMesh does.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = default;
            float best = maxDistance;
            bool found = false;
            foreach (Bounds area in areas)
            {
                Vector3 p = area.ClosestPoint(sourcePosition);
                float d = Vector3.Distance(p, sourcePosition);
                if (d <= best) { best = d; hit = new NavMeshHit { position = p }; found = true; }
            }
            return found;
        }
    }
}
