// Stand-in for the engine's Quaternion, Color, Mathf and Random, computed for real.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, new Vector3(0f, 1f, 0f));
        }

        // The rotation whose forward is forward and whose up lies toward up; a zero forward gives
        // the identity, as in the engine.
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 f = forward.normalized;
            if (f.magnitude == 0f)
            {
                return identity;
            }
            Vector3 r = Vector3.Cross(up, f).normalized;
            if (r.magnitude == 0f)
            {
                r = Vector3.Cross(Math.Abs(f.y) < 0.9f ? new Vector3(0f, 1f, 0f) : new Vector3(0f, 0f, 1f), f).normalized;
            }
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4f);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
                return new Quaternion(s / 4f, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
                return new Quaternion((u.x + r.y) / s, s / 4f, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float t = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
            return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4f, (r.y - u.x) / t);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(axis, v) * 2f;
            return v + t * q.w + Vector3.Cross(axis, t);
        }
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

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static int RoundToInt(float value)
        {
            return (int)Math.Round(value);
        }
    }

    public static class Random
    {
        /// <summary>
        /// The fixed seed 0 makes every run draw the same sequence, unlike Unity, which seeds its
        /// generator anew at each start.
        /// </summary>
        internal static System.Random source = new System.Random(0);

        // The int form excludes its maximum.
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }

        // The float form includes its maximum.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (source.Next(0, 16777217) / 16777216f);
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float angle = Range(0f, (float)(2 * Math.PI));
                float ring = (float)Math.Sqrt(1f - z * z);
                return new Vector3(ring * (float)Math.Cos(angle), ring * (float)Math.Sin(angle), z);
            }
        }
    }
}
