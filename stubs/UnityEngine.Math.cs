// Stand-in for Unity's math and physics types (UnityEngine): only what the scripts call. A rotation is
// kept as Unity reports it, Euler angles in [0, 360) applied z, then x, then y; a sphere is the only collider.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(sqrMagnitude); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 1e-5f ? this / magnitude : new Vector3(); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(Vector3 euler)
        {
            // The angles are kept as set, only wrapped into [0, 360), whereas Unity turns them
            // into a quaternion and reads them back, so its eulerAngles can give another triple
            // for the same rotation.
            return new Quaternion { eulerAngles = new Vector3(Mathf.Repeat(euler.x, 360f), Mathf.Repeat(euler.y, 360f), Mathf.Repeat(euler.z, 360f)) };
        }

        internal Vector3 InverseRotate(Vector3 v)
        {
            double a = -eulerAngles.y * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            v = new Vector3((float)(v.x * c + v.z * s), v.y, (float)(v.z * c - v.x * s));
            a = -eulerAngles.x * Math.PI / 180; c = Math.Cos(a); s = Math.Sin(a);
            v = new Vector3(v.x, (float)(v.y * c - v.z * s), (float)(v.y * s + v.z * c));
            a = -eulerAngles.z * Math.PI / 180; c = Math.Cos(a); s = Math.Sin(a);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta)
                return target;
            return current + Math.Sign(target - current) * maxDelta;
        }

        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360f);
            return delta > 180f ? delta - 360f : delta;
        }

        internal static float Repeat(float t, float length)
        {
            return t - (float)Math.Floor(t / length) * length;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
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
        public Vector3 point, normal;
        public Collider collider;
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public static class Physics
    {
        // the nearest sphere of an active object that the ray enters
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (SphereCollider sphere in Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<SphereCollider>()))
            {
                // The center offset is added unrotated and unscaled, and the radius is used as
                // set, while Unity rotates and scales the center with the object and scales the
                // radius by its largest scale axis.
                Vector3 centre = sphere.transform.position + sphere.center;
                Vector3 toOrigin = ray.origin - centre;
                float b = toOrigin.x * ray.direction.x + toOrigin.y * ray.direction.y + toOrigin.z * ray.direction.z;
                float disc = b * b - toOrigin.sqrMagnitude + sphere.radius * sphere.radius;
                float distance = -b - (float)Math.Sqrt(Math.Max(disc, 0f));
                if (disc >= 0f && distance >= 0f && distance < nearest)
                {
                    nearest = distance;
                    hit.point = ray.origin + ray.direction * distance;
                    hit.normal = (hit.point - centre) / sphere.radius;
                    hit.collider = sphere;
                }
            }
            return hit.collider != null;
        }
    }
}
