// Stand-in for the Unity engine's maths: Vector2, Vector3, Rect, Color and Mathf.
using System;

namespace UnityEngine
{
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

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Private here, whereas Unity's magnitude is public.
        /// </summary>
        private float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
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

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return t == 1 ? b : a + (b - a) * t;
        }

        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            float lengthA = a.magnitude;
            float lengthB = b.magnitude;
            if (lengthA == 0 || lengthB == 0 || t == 1)
            {
                return Lerp(a, b, t);
            }
            double angle = Math.Acos(Mathf.Clamp((a.x * b.x + a.y * b.y + a.z * b.z) / (lengthA * lengthB), -1, 1));
            if (Math.Sin(angle) < 0.0001)
            {
                return Lerp(a, b, t);
            }
            Vector3 direction = (a * (float)(Math.Sin((1 - t) * angle) / lengthA) + b * (float)(Math.Sin(t * angle) / lengthB)) * (float)(1 / Math.Sin(angle));
            return direction * (lengthA + (lengthB - lengthA) * t);
        }
    }

    public struct Rect
    {
        public float width;
        public float height;

        /// <summary>
        /// Drops x and y, whereas Unity's Rect keeps them; only width and height are stored.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// Has no alpha channel, unlike Unity's Color, whose white and gray have alpha 1.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;

        public static Color white
        {
            get { return new Color { r = 1, g = 1, b = 1 }; }
        }

        public static Color gray
        {
            get { return new Color { r = 0.5f, g = 0.5f, b = 0.5f }; }
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }
}
