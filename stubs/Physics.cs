// Stand-in for Unity's colliders, Physics.Raycast and orthographic cameras, written for this project (not Unity's
// code). Colliders are spheres and boxes along the world axes; every enabled collider acts as a trigger.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public sealed class SphereCollider : Collider
    {
        /// <summary>
        /// Used as set, with no center offset and no scaling by the transform, unlike Unity's
        /// sphere.
        /// </summary>
        public float radius = 0.5f;
    }

    public sealed class BoxCollider : Collider
    {
        /// <summary>
        /// Stays on the world axes and ignores the transform's rotation and scale, unlike Unity's
        /// box.
        /// </summary>
        public Vector3 size = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest enabled collider that the ray enters.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // A ray that starts inside a collider hits it at distance 0, and layers are ignored;
            // Unity skips colliders that contain the origin and the Ignore Raycast layer.
            hitInfo = new RaycastHit
            {
                collider = Player.colliders().Select(c => (c, t: distance(c, ray))).Where(h => h.t >= 0).OrderBy(h => h.t).FirstOrDefault().c
            };
            return hitInfo.collider != null;
        }

        static float distance(Collider c, Ray ray)
        {
            var o = ray.origin - c.transform.position;
            if (c is SphereCollider s)
            {
                var b = Vector3.dot(o, ray.direction);
                var d = b * b - Vector3.dot(o, o) + s.radius * s.radius;
                return d < 0 ? -1 : MathF.Max(0, -b - MathF.Sqrt(d));
            }
            var h = ((BoxCollider)c).size * 0.5f;
            float near = 0, far = float.MaxValue;
            for (var i = 0; i < 3; i++)
            {
                float p = i == 0 ? o.x : i == 1 ? o.y : o.z, v = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                float e = i == 0 ? h.x : i == 1 ? h.y : h.z, a = (-e - p) / v, b = (e - p) / v;
                near = MathF.Max(near, MathF.Min(a, b));
                far = MathF.Min(far, MathF.Max(a, b));
            }
            return near <= far ? near : -1;
        }

        internal static bool overlap(Collider a, Collider b)
        {
            if (a is BoxCollider p && b is BoxCollider q)
            {
                var d = p.transform.position - q.transform.position;
                var h = (p.size + q.size) * 0.5f;
                return MathF.Abs(d.x) < h.x && MathF.Abs(d.y) < h.y && MathF.Abs(d.z) < h.z;
            }
            if (a is BoxCollider) (a, b) = (b, a);
            var c = a.transform.position;
            return Vector3.Distance(c, closest(b, c)) < ((SphereCollider)a).radius + ((b as SphereCollider)?.radius ?? 0);
        }

        static Vector3 closest(Collider c, Vector3 p)
        {
            var o = c.transform.position;
            if (c is not BoxCollider b) return o;
            var h = b.size * 0.5f;
            return new Vector3(Mathf.Clamp(p.x, o.x - h.x, o.x + h.x), Mathf.Clamp(p.y, o.y - h.y, o.y + h.y), Mathf.Clamp(p.z, o.z - h.z, o.z + h.z));
        }
    }

    // An orthographic camera on a screen of 800 x 600 pixels, looking along its transform's forward.
    public sealed class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float orthographicSize = 5;
        /// <summary>
        /// A fixed 800 x 600 screen and an always orthographic view, with cullingMask unused; Unity
        /// uses the real screen size and also has perspective cameras.
        /// </summary>
        const float width = 800, height = 600;
        float unit => 2 * orthographicSize / height;

        public static Camera main => Player.scene.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(l.x / unit + width / 2, l.y / unit + height / 2, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + transform.rotation * new Vector3((position.x - width / 2) * unit, (position.y - height / 2) * unit, position.z);
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.rotation * Vector3.forward);
    }
}
