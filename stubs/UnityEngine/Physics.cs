// Stand-in for the Unity engine (not rebuilt): physics with no simulation. A collider is a box around its
// object; rays and spheres are tested against the active, enabled boxes; a Rigidbody only carries a velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual Vector3 Center { get { return transform.position; } }
        internal virtual Vector3 Extents { get { return Vector3.one * 0.5f; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
        internal override Vector3 Center { get { return transform.position + center; } }
        internal override Vector3 Extents { get { return size * 0.5f; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider?.transform; } }
        public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders()
        {
            foreach (GameObject o in EngineHost.Objects)
                if (o.activeInHierarchy)
                    foreach (Component c in o.components)
                        if (c is Collider col && col.enabled && !col.destroyed) yield return col;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (Collider col in Colliders())
            {
                float enter = Entry(col, origin, dir);
                if (enter >= 0f && enter <= best)
                {
                    best = enter;
                    hitInfo = new RaycastHit { collider = col, distance = enter, point = origin + dir * enter };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Raycast(start, end - start, out hitInfo, (end - start).magnitude);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            foreach (Collider col in Colliders())
            {
                Vector3 c = col.Center, e = col.Extents;
                var closest = new Vector3(Mathf.Clamp(position.x, c.x - e.x, c.x + e.x), Mathf.Clamp(position.y, c.y - e.y, c.y + e.y), Mathf.Clamp(position.z, c.z - e.z, c.z + e.z));
                if ((closest - position).sqrMagnitude <= radius * radius) found.Add(col);
            }
            return found.ToArray();
        }

        // Distance along the ray to where it enters the box; -1 when it misses or starts inside.
        static float Entry(Collider col, Vector3 origin, Vector3 dir)
        {
            Vector3 c = col.Center, e = col.Extents;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, min = { c.x - e.x, c.y - e.y, c.z - e.z }, max = { c.x + e.x, c.y + e.y, c.z + e.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return -1f;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0f ? near : -1f;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += force * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - away.magnitude / explosionRadius : 1f;
            AddForce((away.normalized + Vector3.up * upwardsModifier).normalized * explosionForce * falloff, mode);
        }

        internal void Step(float dt)
        {
            if (!isKinematic) transform.position += velocity * dt;
        }
    }
}
