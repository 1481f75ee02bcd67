// Stand-in for the game engine's math types, not the engine itself: only what the game's scripts and the engine stand-in call.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    [Serializable]
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public override string ToString() => "(" + F(x) + ", " + F(y) + ", " + F(z) + ")";
        static string F(float f) => f.ToString("F1", CultureInfo.InvariantCulture);
    }

    [Serializable]
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        static Quaternion Axis(float deg, int i) { float h = deg * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h); return new Quaternion(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0, Mathf.Cos(h)); }
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 1) * Axis(x, 0) * Axis(z, 2);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public Vector3 eulerAngles
        {
            get
            {
                float m02 = 2 * (x * z + y * w), m12 = 2 * (y * z - x * w), m22 = 1 - 2 * (x * x + y * y);
                float m10 = 2 * (x * y + z * w), m11 = 1 - 2 * (x * x + z * z);
                float cx = Mathf.Sqrt(m02 * m02 + m22 * m22), ex = (float)Math.Atan2(-m12, cx), ey, ez;
                if (cx > 1e-4f) { ey = (float)Math.Atan2(m02, m22); ez = (float)Math.Atan2(m10, m11); }
                else { ey = (float)Math.Atan2(-2 * (x * z - y * w), 1 - 2 * (y * y + z * z)); ez = 0f; }
                return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
            }
        }
        static float Wrap(float a) { a %= 360f; if (a < 0) a += 360f; return a >= 360f ? 0f : a; }
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z, a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v) { Vector3 u = new Vector3(q.x, q.y, q.z), t = 2f * Vector3.Cross(u, v); return v + q.w * t + Vector3.Cross(u, t); }
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        static Quaternion Mix(Quaternion a, Quaternion b, float s, float t)
        {
            Quaternion q = new Quaternion(a.x * s + b.x * t, a.y * s + b.y * t, a.z * s + b.z * t, a.w * s + b.w * t);
            float m = (float)Math.Sqrt(Dot(q, q));
            return m > 1e-6f ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : identity;
        }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float d = Dot(a, b), sign = d < 0 ? -1f : 1f;
            d = Math.Min(Math.Abs(d), 1f);
            if (d > 0.9995f) return Mix(a, b, 1 - t, sign * t);
            double th = Math.Acos(d), s = Math.Sin(th);
            return Mix(a, b, (float)(Math.Sin((1 - t) * th) / s), sign * (float)(Math.Sin(t * th) / s));
        }
    }

    [Serializable]
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
        float[] A() => new[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
        static Matrix4x4 M(float[] a) => new Matrix4x4 { m00 = a[0], m01 = a[1], m02 = a[2], m03 = a[3], m10 = a[4], m11 = a[5], m12 = a[6], m13 = a[7],
                m20 = a[8], m21 = a[9], m22 = a[10], m23 = a[11], m30 = a[12], m31 = a[13], m32 = a[14], m33 = a[15] };
        public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 };
        public static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s)
        {
            Vector3 c0 = q * Vector3.right * s.x, c1 = q * Vector3.up * s.y, c2 = q * Vector3.forward * s.z;
            return new Matrix4x4 { m00 = c0.x, m10 = c0.y, m20 = c0.z, m01 = c1.x, m11 = c1.y, m21 = c1.z,
                m02 = c2.x, m12 = c2.y, m22 = c2.z, m03 = p.x, m13 = p.y, m23 = p.z, m33 = 1 };
        }
        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            float[] x = a.A(), y = b.A(), r = new float[16];
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) for (int k = 0; k < 4; k++) r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
            return M(r);
        }
        public Matrix4x4 inverse
        {
            get
            {
                float[] a = A(), r = identity.A();
                for (int c = 0; c < 4; c++)
                {
                    int p = c;
                    for (int i = c + 1; i < 4; i++) if (Math.Abs(a[i * 4 + c]) > Math.Abs(a[p * 4 + c])) p = i;
                    if (a[p * 4 + c] == 0f) return new Matrix4x4();
                    for (int j = 0; j < 4; j++) { (a[c * 4 + j], a[p * 4 + j]) = (a[p * 4 + j], a[c * 4 + j]); (r[c * 4 + j], r[p * 4 + j]) = (r[p * 4 + j], r[c * 4 + j]); }
                    float d = a[c * 4 + c];
                    for (int j = 0; j < 4; j++) { a[c * 4 + j] /= d; r[c * 4 + j] /= d; }
                    for (int i = 0; i < 4; i++)
                        if (i != c) { float f = a[i * 4 + c]; for (int j = 0; j < 4; j++) { a[i * 4 + j] -= f * a[c * 4 + j]; r[i * 4 + j] -= f * r[c * 4 + j]; } }
                }
                return M(r);
            }
        }
        public Vector3 MultiplyPoint3x4(Vector3 v) => MultiplyVector(v) + new Vector3(m03, m13, m23);
        public Vector3 MultiplyVector(Vector3 v) => new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z);
    }

    [Serializable]
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    [Serializable]
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0f, 1f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>
        /// Seeds System.Random, so a given seed yields a different sequence from the same seed in
        /// Unity.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>
        /// Draws from [0, 1) here, so 1 never comes up and the float Range below never returns max;
        /// in Unity both value and the float Range include both ends.
        /// </summary>
        public static float value => (float)rng.NextDouble();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;
    }

    [Serializable]
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
    }

    public struct Ray { public Vector3 origin, direction; }
    public struct RaycastHit { public float distance; }
}
