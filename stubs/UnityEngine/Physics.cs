// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies and raycasts against boxes. No simulation.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// Box in local space used by raycasts: a unit box unless overridden.
        internal virtual Vector3 BoxCenter => Vector3.zero;
        internal virtual Vector3 BoxSize => Vector3.one;
    }
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 BoxCenter => center;
        internal override Vector3 BoxSize => size;
    }
    /// Stand-in: keeps the values set; rpm stays 0 (no simulation).
    public sealed class WheelCollider : Collider
    {
        public float motorTorque { get; set; }
        public float steerAngle { get; set; }
        /// <summary>
        /// rpm has a setter here and keeps whatever value it is given. In Unity, rpm is read-only
        /// and the wheel simulation computes it.
        /// </summary>
        public float rpm { get; set; }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float drag { get; set; }
        public Vector3 centerOfMass { get; set; }
        /// Stand-in: a force applied over one fixed step changes the velocity of a unit mass (no motion is simulated).
        public void AddForce(Vector3 force)
        {
            // Unity applies the force at the next physics step and divides it by the body's mass.
            // This stub ignores mass and changes velocity at once. For example, a force of
            // (10,0,0) with a fixedDeltaTime of 0.02 adds (0.2,0,0).
            if (!isKinematic) velocity += force * Time.fixedDeltaTime;
        }
    }

    public sealed class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        internal const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);

        /// Nearest enabled collider (as a box) on an active object, within distance and layer mask. Rays starting inside a box do not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            bool found = false;
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (var c in go.components)
                {
                    if (!(c is Collider col) || col is WheelCollider || !col.enabled || col.destroyed) continue;
                    if (HitBox(col, origin, dir, out float t, out Vector3 normal) && t <= distance && (!found || t < hitInfo.distance))
                    {
                        hitInfo = new RaycastHit { collider = col, distance = t, point = origin + dir * t, normal = normal };
                        found = true;
                    }
                }
            }
            return found;
        }

        static bool HitBox(Collider col, Vector3 origin, Vector3 dir, out float tHit, out Vector3 normal)
        {
            tHit = 0f; normal = Vector3.zero;
            Transform tr = col.transform;
            Vector3 o = tr.InverseTransformPoint(origin);
            Vector3 d = tr.InverseTransformPoint(origin + dir) - o;   // same parameter t as the world ray
            Vector3 min = col.BoxCenter - col.BoxSize * 0.5f, max = col.BoxCenter + col.BoxSize * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = -1; float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2) { (t1, t2) = (t2, t1); s = 1f; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0f || axis < 0) return false;
            Vector3 n = Vector3.zero; n[axis] = sign;
            normal = tr.TransformDirection(n).normalized;
            tHit = tmin;
            return true;
        }
    }
}
