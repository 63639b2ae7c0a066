// Stand-in for the Unity engine's math types (UnityEngine): only the members that the scripts
// call, handing the rotations on to System.Numerics.
using System;
using N = System.Numerics;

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

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    /// <summary>
    /// No == or != here; Unity's compare two vectors with a small tolerance.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public float magnitude { get { return Numerics.Length(); } }
        /// <summary>
        /// A vector of any non-zero length is scaled to length 1; Unity returns zero for one too
        /// short to normalize.
        /// </summary>
        public Vector3 normalized { get { return magnitude > 0f ? this * (1f / magnitude) : this; } }
        internal N.Vector3 Numerics { get { return new N.Vector3(x, y, z); } }

        internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.Numerics + b.Numerics); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.Numerics - b.Numerics); }
        public static Vector3 operator *(Vector3 a, float d) { return From(a.Numerics * d); }
        public override string ToString() { return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})"); }
    }

    public struct Quaternion
    {
        internal N.Quaternion value;

        Quaternion(N.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

        /// <summary>
        /// Degrees; turns about z, then x, then y, as the engine does.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = MathF.PI / 180f;
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));
        }

        /// <summary>
        /// Faces +z along forward with y up; a zero forward gives identity.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude == 0f)
            {
                return identity;
            }
            N.Vector3 z = N.Vector3.Normalize(forward.Numerics);
            N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z));
            N.Vector3 y = N.Vector3.Cross(z, x);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0f, y.X, y.Y, y.Z, 0f, z.X, z.Y, z.Z, 0f, 0f, 0f, 0f, 1f)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Slerp(a.value, b.value, Math.Clamp(t, 0f, 1f)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.value * b.value); }
        public static Vector3 operator *(Quaternion rotation, Vector3 point) { return Vector3.From(N.Vector3.Transform(point.Numerics, rotation.value)); }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public bool Contains(Vector3 point)
        {
            N.Vector3 offset = N.Vector3.Abs(point.Numerics - center.Numerics) - size.Numerics * 0.5f;
            return offset.X <= 0f && offset.Y <= 0f && offset.Z <= 0f;
        }

        /// <summary>
        /// The slab test: the distance along the ray to the box, if the ray meets it.
        /// </summary>
        public bool IntersectRay(Ray ray, out float distance)
        {
            N.Vector3 low = (center.Numerics - size.Numerics * 0.5f - ray.origin.Numerics) / ray.direction.Numerics;
            N.Vector3 high = (center.Numerics + size.Numerics * 0.5f - ray.origin.Numerics) / ray.direction.Numerics;
            N.Vector3 near = N.Vector3.Min(low, high), far = N.Vector3.Max(low, high);
            distance = Math.Max(0f, Math.Max(near.X, Math.Max(near.Y, near.Z)));
            return distance <= Math.Min(far.X, Math.Min(far.Y, far.Z));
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

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color yellow { get { return new Color(1f, 0.92f, 0.016f, 1f); } }
    }
}
