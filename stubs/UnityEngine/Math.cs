// Stand-in for the game engine's math types (UnityEngine): only the members the game calls.
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ")"; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public void Normalize() { this = normalized; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
	public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		axis.Normalize();
		float h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
	}
	// Applied in the engine's order: z, then x, then y.
	public static Quaternion Euler(float x, float y, float z) {
		return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
	}
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
}

public struct Matrix4x4 {
	// Row-major: m[row * 4 + column].
	private float[] m;
	public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, Vector3.one); } }
	public static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s) {
		float x = q.x, y = q.y, z = q.z, w = q.w;
		Matrix4x4 r = new Matrix4x4();
		r.m = new float[] {
			(1 - 2 * (y * y + z * z)) * s.x, 2 * (x * y - z * w) * s.y, 2 * (x * z + y * w) * s.z, p.x,
			2 * (x * y + z * w) * s.x, (1 - 2 * (x * x + z * z)) * s.y, 2 * (y * z - x * w) * s.z, p.y,
			2 * (x * z - y * w) * s.x, 2 * (y * z + x * w) * s.y, (1 - 2 * (x * x + y * y)) * s.z, p.z,
			0, 0, 0, 1 };
		return r;
	}
	public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
		Matrix4x4 r = new Matrix4x4();
		r.m = new float[16];
		for (int i = 0; i < 4; i++)
			for (int j = 0; j < 4; j++)
				for (int k = 0; k < 4; k++)
					r.m[i * 4 + j] += a.m[i * 4 + k] * b.m[k * 4 + j];
		return r;
	}
	public Vector3 MultiplyPoint3x4(Vector3 v) {
		// A default matrix, whose array was never filled, returns the point unchanged as identity
		// would; in Unity a default Matrix4x4 is all zeros and sends every point to the origin.
		if (m == null) return v;
		return new Vector3(m[0] * v.x + m[1] * v.y + m[2] * v.z + m[3], m[4] * v.x + m[5] * v.y + m[6] * v.z + m[7],
			m[8] * v.x + m[9] * v.y + m[10] * v.z + m[11]);
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) {}
	public static Color black { get { return new Color(0, 0, 0); } }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color red { get { return new Color(1, 0, 0); } }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	// Setting one edge keeps the opposite edge where it was.
	public float xMin { get { return x; } set { width += x - value; x = value; } }
	public float yMin { get { return y; } set { height += y - value; y = value; } }
	public float xMax { get { return x + width; } set { width = value - x; } }
	public float yMax { get { return y + height; } set { height = value - y; } }
	public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
	public bool Contains(Vector3 p) { return Contains((Vector2)p); }
	/// <summary>
	/// Writes whole numbers as "[x,y WxH]", the form that GUI.drawn entries carry; Unity's Rect
	/// prints labelled fields such as "(x:0.00, y:0.00, width:10.00, height:20.00)".
	/// </summary>
	public override string ToString() { return "[" + (int)Math.Round(x) + "," + (int)Math.Round(y) + " " + (int)Math.Round(width) + "x" + (int)Math.Round(height) + "]"; }
}

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Deg2Rad = PI / 180f;
	public static float Abs(float f) { return Math.Abs(f); }
	public static int Abs(int i) { return Math.Abs(i); }
	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static float Round(float f) { return (float)Math.Round(f); }
	public static float Tan(float f) { return (float)Math.Tan(f); }
	public static float Clamp(float f, float min, float max) { return Math.Clamp(f, min, max); }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
}

public static class Random {
	/// <summary>
	/// Seeded with 1, so every run draws the same numbers; Unity seeds its generator anew at each
	/// start.
	/// </summary>
	public static System.Random generator = new System.Random(1);
	/// <summary>
	/// NextDouble never gives 1, so this lies in [0, 1), whereas Unity's Random.value may also
	/// return 1.
	/// </summary>
	public static float value { get { return (float)generator.NextDouble(); } }
	// The upper bound is exclusive, as in the engine's integer form.
	public static int RandomRange(int min, int max) { return generator.Next(min, max); }
}

public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
/// <summary>
/// Only two keys, and Escape is 1 here rather than Unity's 27, so a key code cast to a number
/// differs.
/// </summary>
public enum KeyCode { None, Escape }
public enum RuntimePlatform { Android }
public enum TouchPhase { Began, Moved, Stationary, Ended }
}
