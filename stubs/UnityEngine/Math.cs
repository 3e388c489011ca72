// Stand-in for the math types of the Unity engine (Vector2, Vector3, Quaternion, Mathf, Random, Color,
// Bounds): only the members that the game's scripts, the iTween replacement and the stand-in itself use.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 up { get { return new Vector2(0, 1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

        /// <summary>
        /// Any index but 0 or 1 reads and writes z here, whereas Unity's Vector3 indexer throws for
        /// an index outside 0 to 2.
        /// </summary>
        internal float this[int i]
        {
            get { return i == 0 ? x : i == 1 ? y : z; }
            set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
        }

        /// <summary>
        /// As in the engine, a vector too short to have a direction becomes zero.
        /// </summary>
        public void Normalize()
        {
            float length = magnitude;
            this = length > 1e-5f ? this / length : zero;
        }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        internal N.Vector3 numerics { get { return new N.Vector3(x, y, z); } }
    }

    public struct Quaternion
    {
        const float Deg2Rad = MathF.PI / 180;
        N.Quaternion q;

        Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.numerics), angle * Deg2Rad));
        }

        /// <summary>
        /// The engine's order: z first, then x, then y, which is System.Numerics' roll, pitch, yaw.
        /// </summary>
        public static Quaternion Euler(Vector3 angles)
        {
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(angles.y * Deg2Rad, angles.x * Deg2Rad, angles.z * Deg2Rad));
        }

        public static Quaternion Inverse(Quaternion rotation) { return new Quaternion(N.Quaternion.Inverse(rotation.q)); }

        /// <summary>
        /// The angles of Euler, each in 0..360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
                float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                Vector3 angles = new Vector3(x, y, z) / Deg2Rad;
                for (int i = 0; i < 3; i++)
                    angles[i] = (angles[i] % 360 + 360) % 360;
                return angles;
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
        public static Vector3 operator *(Quaternion rotation, Vector3 v)
        {
            N.Vector3 turned = N.Vector3.Transform(v.numerics, rotation.q);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Cos(float f) { return MathF.Cos(f); }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// The maximum is left out.
        /// </summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// The maximum is never returned here, since NextDouble stays below 1, while Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        /// <summary>
        /// Always below 1 in this stub, whereas Unity's Random.value can be exactly 1.
        /// </summary>
        public static float value { get { return (float)random.NextDouble(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color green { get { return new Color { g = 1, a = 1 }; } }
    }

    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Intersects(Bounds other) { return Overlaps(other, 0); }

        /// <summary>
        /// True where the boxes overlap by more than -margin on every axis: a negative margin asks for a
        /// real overlap, a positive one counts boxes that touch.
        /// </summary>
        internal bool Overlaps(Bounds other, float margin)
        {
            for (int i = 0; i < 3; i++)
                if (min[i] > other.max[i] + margin || max[i] < other.min[i] - margin)
                    return false;
            return true;
        }
    }
}
