// A stand-in for the Unity engine, not Unity's code: the vector, rotation, colour and maths types
// that the game's scripts call, written from their use.
using System;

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

        /// <summary>
        /// Any index other than 0 returns y here, whereas Unity's indexer throws for indices other
        /// than 0 and 1.
        /// </summary>
        public float this[int index] => index == 0 ? x : y;

        public static Vector2 up => new Vector2(0f, 1f);
        public static Vector2 down => new Vector2(0f, -1f);
        public static Vector2 left => new Vector2(-1f, 0f);
        public static Vector2 right => new Vector2(1f, 0f);

        public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    /// <summary> Only turns about the z axis: this game never turns about another. </summary>
    public struct Quaternion
    {
        float degrees;

        public static Quaternion identity => new Quaternion();

        /// <summary>
        /// The axis is ignored and the angle is always taken about z, unlike Unity's AngleAxis,
        /// which turns about the given axis.
        /// </summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion { degrees = angle };

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            double radians = rotation.degrees * Math.PI / 180, cos = Math.Cos(radians), sin = Math.Sin(radians);
            return new Vector3((float)(cos * point.x - sin * point.y), (float)(sin * point.x + cos * point.y), point.z);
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

        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => MathF.Pow(f, p);

        public static float Abs(float f) => Math.Abs(f);

        public static int Max(int a, int b) => Math.Max(a, b);

        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }
}
