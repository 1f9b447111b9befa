// Stand-in for Unity's value types and math: Vector2, Vector3, Color, Rect and Mathf.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static float Distance(Vector2 a, Vector2 b) {
            return ((Vector3)a - b).magnitude;
        }

        /// <summary>
        /// The unsigned angle in degrees, 0 to 180.
        /// </summary>
        public static float Angle(Vector2 from, Vector2 to) {
            float lengths = ((Vector3)from).magnitude * ((Vector3)to).magnitude;
            if (lengths == 0)
                return 0;
            float cos = Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1f, 1f);
            return (float)(Math.Acos(cos) * 180 / Math.PI);
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) {
            float length = vector.magnitude;
            if (length <= maxLength)
                return vector;
            float scale = maxLength / length;
            return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
        }

        public static Vector3 Cross(Vector3 a, Vector3 b) {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        /// <summary>
        /// Prints up to two decimals and drops trailing zeros, so (1, 2, 0); Unity's
        /// Vector3.ToString always prints a fixed number of decimals.
        /// </summary>
        public override string ToString() {
            return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect {
        public float xMin;
        public float yMin;
        public float xMax;
        public float yMax;

        public Rect(float x, float y, float width, float height) {
            xMin = x;
            yMin = y;
            xMax = x + width;
            yMax = y + height;
        }
    }

    public static class Mathf {
        /// <summary>
        /// t is clamped to 0..1.
        /// </summary>
        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        public static float Min(float a, float b) {
            return Math.Min(a, b);
        }

        public static float Max(float a, float b) {
            return Math.Max(a, b);
        }
    }
}
