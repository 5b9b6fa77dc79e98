// A stand-in for the Unity engine, written for this project: vectors, quaternions, rectangles, Mathf.
// Axes are left-handed: +X right, +Y up, +Z forward. Angles in the API are degrees.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
	public float x, y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero => new Vector2(0, 0);
	public static Vector2 one => new Vector2(1, 1);

	public float sqrMagnitude => x * x + y * y;
	public float magnitude => (float)Math.Sqrt(sqrMagnitude);

	/// <summary>
	/// Subtraction is the only arithmetic operator on this stub's Vector2, while Unity's also has
	/// addition, negation, scaling and division.
	/// </summary>
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	// Equal when closer than 1e-5.
	public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

	public override bool Equals(object other) => other is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
	public override int GetHashCode() => HashCode.Combine(x, y);
	public override string ToString() => "(" + Mathf.F1(x) + ", " + Mathf.F1(y) + ")";
}

/// <summary>
/// This stub's Vector3 defines no == or != operator, while Unity's treats vectors closer than 1e-5
/// as equal.
/// </summary>
public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 down => new Vector3(0, -1, 0);
	public static Vector3 right => new Vector3(1, 0, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);

	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => (float)Math.Sqrt(sqrMagnitude);
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	/// <summary>
	/// Unity's Vector3 also offers Distance, Lerp, Angle, Project and Normalize, which this stub
	/// lacks.
	/// </summary>
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);


	// Turns current towards target by at most maxRadiansDelta and moves its length towards target's by at most maxMagnitudeDelta.
	public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
	{
		float lengthA = current.magnitude, lengthB = target.magnitude;
		float length = lengthA + Mathf.Clamp(lengthB - lengthA, -Math.Abs(maxMagnitudeDelta), Math.Abs(maxMagnitudeDelta));
		if (lengthA < 1e-6f || lengthB < 1e-6f)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxMagnitudeDelta || m < 1e-6f ? target : current + d / m * maxMagnitudeDelta;
		}
		Vector3 a = current / lengthA, b = target / lengthB;
		float cos = Mathf.Clamp(Dot(a, b), -1, 1);
		float angle = (float)Math.Acos(cos);
		if (angle <= maxRadiansDelta) return b * length;
		Vector3 perpendicular = b - a * cos;
		if (perpendicular.sqrMagnitude < 1e-12f)
		{
			perpendicular = Cross(a, Math.Abs(a.x) < 0.9f ? right : up);
		}
		perpendicular = perpendicular.normalized;
		return (a * (float)Math.Cos(maxRadiansDelta) + perpendicular * (float)Math.Sin(maxRadiansDelta)) * length;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

	public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public override string ToString() => "(" + Mathf.F1(x) + ", " + Mathf.F1(y) + ", " + Mathf.F1(z) + ")";
}

/// <summary>
/// This stub's Quaternion has no == or != operator and no Dot, Angle, Slerp or LookRotation, all of
/// which Unity's has.
/// </summary>
public struct Quaternion
{
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	// A rotation of angle degrees about axis; a positive angle about +Y turns +Z towards +X.
	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		Vector3 n = axis.normalized;
		if (n.sqrMagnitude == 0) return identity;
		double half = angle * Math.PI / 360.0;
		float s = (float)Math.Sin(half);
		return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
	}

	// Rotates about Z first, then X, then Y.
	public static Quaternion Euler(float x, float y, float z) =>
		AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

	public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

	public static Quaternion Inverse(Quaternion q)
	{
		float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
		if (n == 0) return identity;
		return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
	}

	// Angles in 0..360, matching Euler's order.
	public Vector3 eulerAngles
	{
		get
		{
			double m01 = 2.0 * (x * y - z * w), m00 = 1 - 2.0 * (y * y + z * z);
			double m02 = 2.0 * (x * z + y * w), m22 = 1 - 2.0 * (x * x + y * y);
			double m10 = 2.0 * (x * y + z * w), m11 = 1 - 2.0 * (x * x + z * z);
			double m12 = 2.0 * (y * z - x * w);
			double n = x * x + y * y + z * z + w * w;
			if (n > 0 && Math.Abs(n - 1) > 1e-6)
			{
				m00 = 1 - (1 - m00) / n; m11 = 1 - (1 - m11) / n; m22 = 1 - (1 - m22) / n;
				m01 /= n; m02 /= n; m10 /= n; m12 /= n;
			}
			double sinX = Math.Clamp(-m12, -1, 1);
			double ax, ay, az;
			if (Math.Abs(sinX) > 0.999999)
			{
				ax = Math.Sign(sinX) * Math.PI / 2;
				ay = sinX > 0 ? Math.Atan2(m01, m00) : Math.Atan2(-m01, m00);
				az = 0;
			}
			else
			{
				ax = Math.Asin(sinX);
				ay = Math.Atan2(m02, m22);
				az = Math.Atan2(m10, m11);
			}
			return new Vector3(Degrees360(ax), Degrees360(ay), Degrees360(az));
		}
		set => this = Euler(value);
	}

	static float Degrees360(double radians)
	{
		double d = radians * 180.0 / Math.PI % 360.0;
		if (d < 0) d += 360.0;
		if (d >= 359.99999) d = 0;
		return (float)d;
	}

	internal Quaternion Normalized()
	{
		float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
		return n > 0 ? new Quaternion(x / n, y / n, z / n, w / n) : identity;
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = 2 * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
}

// A rectangle; in GUI coordinates y runs down from the top of the screen.
public struct Rect
{
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

	public float xMin => x;
	public float yMin => y;
	public float xMax => x + width;
	public float yMax => y + height;

	public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;

	public override string ToString() =>
		"(x:" + Mathf.F2(x) + ", y:" + Mathf.F2(y) + ", width:" + Mathf.F2(width) + ", height:" + Mathf.F2(height) + ")";
}

/// <summary>
/// This stub's Mathf holds only the functions below, while Unity's also has Lerp, Sin, Tan,
/// Approximately, Repeat, MoveTowards and more.
/// </summary>
public static class Mathf
{
	public const float PI = (float)Math.PI;
	public const float Rad2Deg = 180f / PI;

	public static float Abs(float f) => Math.Abs(f);
	public static float Sign(float f) => f >= 0 ? 1 : -1;
	public static float Min(float a, float b) => a < b ? a : b;
	public static float Max(float a, float b) => a > b ? a : b;
	public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	public static float Clamp01(float value) => Clamp(value, 0, 1);
	public static float Sqrt(float f) => (float)Math.Sqrt(f);
	public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Floor(float f) => (float)Math.Floor(f);
	// Halves round to the even neighbour.
	public static float Round(float f) => (float)Math.Round(f);
	public static int RoundToInt(float f) => (int)Math.Round(f);

	internal static string F1(float f) => f.ToString("F1", CultureInfo.InvariantCulture);
	internal static string F2(float f) => f.ToString("F2", CultureInfo.InvariantCulture);
}
