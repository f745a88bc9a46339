// Stand-in for Unity's Vector3, Quaternion and Mathf, written for this project (not Unity's code).
// Unity's left-handed axes: x right, y up, z forward; Euler(0, 90, 0) turns forward to right.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Vector3, which defines == and != with a tolerance of about 1e-5, this stub
    /// defines neither. Vectors therefore compare only through Equals, field by field with no
    /// tolerance.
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        internal static float dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        internal static Vector3 cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        static Quaternion turn(float degrees, Vector3 axis) => new Quaternion(0, 0, 0, MathF.Cos(degrees * MathF.PI / 360)) { xyz = axis * MathF.Sin(degrees * MathF.PI / 360) };
        Vector3 xyz
        {
            get => new Vector3(x, y, z);
            set => (x, y, z) = (value.x, value.y, value.z);
        }

        // Unity turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => turn(y, Vector3.up) * turn(x, Vector3.right) * turn(z, Vector3.forward);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            return Euler(MathF.Asin(-f.y) * 180 / MathF.PI, MathF.Atan2(f.x, f.z) * 180 / MathF.PI, 0);
        }
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) =>
            new Quaternion(0, 0, 0, a.w * b.w - Vector3.dot(a.xyz, b.xyz)) { xyz = b.xyz * a.w + a.xyz * b.w + Vector3.cross(a.xyz, b.xyz) };
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var t = Vector3.cross(q.xyz, v) * 2;
            return v + t * q.w + Vector3.cross(q.xyz, t);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }
}
