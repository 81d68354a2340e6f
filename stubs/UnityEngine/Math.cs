// Plain stand-in for the Unity engine (not Unity's code): vectors, rotations and random numbers.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        /// <summary>
        /// Any index other than 0 or 1 gives z here, while Unity's indexer throws for an index
        /// outside 0 to 2.
        /// </summary>
        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 ClampMagnitude(Vector2 v, float max) => v.magnitude > max ? v * (max / v.magnitude) : v;
    }

    public struct Quaternion
    {
        N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
            => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Rad, x * Mathf.Rad, z * Mathf.Rad));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            var t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
            return new Vector3(t.X, t.Y, t.Z);
        }
        internal static Quaternion Inverse(Quaternion r) => new Quaternion(N.Quaternion.Inverse(r.q));

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            var angle = 2 * MathF.Acos(Math.Min(1, Math.Abs(N.Quaternion.Dot(from.q, to.q)))) / Mathf.Rad;
            if (angle < 1e-3f) return to;
            return new Quaternion(N.Quaternion.Slerp(from.q, to.q, Math.Min(1, maxDegreesDelta / angle)));
        }
    }

    public static class Mathf
    {
        internal const float Rad = MathF.PI / 180;
        internal static float Degrees(float y, float x) => MathF.Atan2(y, x) / Rad;
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Random
    {
        static System.Random r = new System.Random();
        public static void InitState(int seed) { r = new System.Random(seed); }
        public static int Range(int min, int max) => r.Next(min, max);
        /// <summary>
        /// This never returns max, since NextDouble stays below 1, while Unity's float Range can
        /// return either end.
        /// </summary>
        public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
    }

    public struct LayerMask
    {
        int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public enum Space { World, Self }
}
