// Stand-in of the Unity engine (not the engine): its vector, rotation and colour types, with the
// members that src/ calls. Rotations are handed on to System.Numerics.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 forward = new Vector3(0, 0, 1);
        public static readonly Vector3 right = new Vector3(1, 0, 0);

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3 normalized
        {
            get
            {
                float length = MathF.Sqrt(x * x + y * y + z * z);
                return length > 1e-5f ? this / length : zero;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        /// <summary>
        /// Prints each component unrounded, as in (-0.5, 0, 1); Unity's Vector3 rounds to a fixed
        /// number of decimals.
        /// </summary>
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        // Degrees, applied as the engine does: Z, then X, then Y.
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = MathF.PI / 180;
            System.Numerics.Quaternion q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians);
            return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            System.Numerics.Vector3 r = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), new System.Numerics.Quaternion(q.x, q.y, q.z, q.w));
            return new Vector3(r.X, r.Y, r.Z);
        }

        // Each angle in degrees from 0 to 360, in the order of Euler.
        public Vector3 eulerAngles
        {
            get
            {
                float rollSin = 2 * (w * z + x * y);
                float rollCos = 1 - 2 * (x * x + z * z);
                return new Vector3(
                    Degrees(MathF.Atan2(2 * (w * x - y * z), MathF.Sqrt(rollSin * rollSin + rollCos * rollCos))),
                    Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
                    Degrees(MathF.Atan2(rollSin, rollCos)));
            }
        }

        private static float Degrees(float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }
}
