// Stand-in for the Unity engine: vectors, rotations about z, bounds, colours and random numbers.
using System;
using System.Globalization;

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

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public void Set(float newX, float newY)
        {
            x = newX;
            y = newY;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        /// <summary>
        /// Only x and y are printed, unlike Unity, which prints z as well.
        /// </summary>
        public override string ToString() => ((Vector2)this).ToString();
    }

    /// <summary>
    /// A rotation about the z axis only, in degrees: all that a 2D game turns by.
    /// </summary>
    public struct Quaternion
    {
        internal float angle;

        internal Quaternion(float angle)
        {
            this.angle = angle;
        }

        public static Quaternion identity => new Quaternion(0);

        /// <summary>
        /// Only the z part of the axis counts here, and it scales the angle, unlike Unity, which
        /// normalizes the axis and turns about any direction.
        /// </summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(angle * axis.z);

        public static Quaternion Inverse(Quaternion rotation) => new Quaternion(-rotation.angle);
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

        public static Color white => new Color(1, 1, 1, 1);
    }

    public struct Rect
    {
        public float width;
        public float height;

        /// <summary>
        /// The x and y arguments are dropped here, unlike Unity, which keeps the position.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents => size / 2;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        /// <summary>
        /// Overlap is tested on x and y only, unlike Unity, which also checks z.
        /// </summary>
        public bool Intersects(Bounds other) =>
            min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y;
    }

    public struct Ray2D
    {
        public Vector2 origin;
        public Vector2 direction;

        public Ray2D(Vector2 origin, Vector2 direction)
        {
            this.origin = origin;
            // A zero direction gives NaN here, unlike Unity, which normalizes it to zero.
            this.direction = direction / direction.magnitude;
        }

        public Vector2 GetPoint(float distance) => origin + direction * distance;
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);

        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static float Repeat(float t, float length) => Math.Clamp(t - (float)Math.Floor(t / length) * length, 0, length);
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>Between the two ends, in either order.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (float)generator.NextDouble();

        /// <summary>The top value excluded; with the ends swapped, the first one is the top and included.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                return minInclusive + generator.Next(maxExclusive - minInclusive);
            }
            return minInclusive - generator.Next(minInclusive - maxExclusive);
        }
    }
}
