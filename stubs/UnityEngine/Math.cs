// Stand-in for Unity's value types and maths: Vector2, Vector3, Quaternion, Color, Mathf, Random,
// Ray and RaycastHit.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float _x, float _y)
		{
			x = _x;
			y = _y;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
		public static readonly Vector3 up = new Vector3(0f, 1f, 0f);
		public static readonly Vector3 forward = new Vector3(0f, 0f, 1f);

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public void Set(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		public float magnitude
		{
			get { return MathF.Sqrt(sqrMagnitude); }
		}

		public Vector3 normalized
		{
			get { return magnitude > 1e-5f ? this / magnitude : zero; }
		}

		public static float Distance(Vector3 _a, Vector3 _b)
		{
			return (_a - _b).magnitude;
		}

		public static float Dot(Vector3 _a, Vector3 _b)
		{
			return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z;
		}

		public static Vector3 Cross(Vector3 _a, Vector3 _b)
		{
			return new Vector3(_a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x);
		}

		public static Vector3 Lerp(Vector3 _from, Vector3 _to, float _t)
		{
			return _from + (_to - _from) * Math.Clamp(_t, 0f, 1f);
		}

		public static Vector3 operator +(Vector3 _a, Vector3 _b)
		{
			return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
		}

		public static Vector3 operator -(Vector3 _a, Vector3 _b)
		{
			return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
		}

		public static Vector3 operator -(Vector3 _a)
		{
			return new Vector3(-_a.x, -_a.y, -_a.z);
		}

		public static Vector3 operator *(Vector3 _a, float _f)
		{
			return new Vector3(_a.x * _f, _a.y * _f, _a.z * _f);
		}

		public static Vector3 operator *(float _f, Vector3 _a)
		{
			return _a * _f;
		}

		public static Vector3 operator /(Vector3 _a, float _f)
		{
			return new Vector3(_a.x / _f, _a.y / _f, _a.z / _f);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static readonly Quaternion identity = new Quaternion(0f, 0f, 0f, 1f);

		public Quaternion(float _x, float _y, float _z, float _w)
		{
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}

		static Quaternion AngleAxis(float _degrees, Vector3 _axis)
		{
			float half = _degrees * MathF.PI / 360f;
			Vector3 v = _axis * MathF.Sin(half);
			return new Quaternion(v.x, v.y, v.z, MathF.Cos(half));
		}

		// Degrees, turned about z, then x, then y, as in Unity.
		public static Quaternion Euler(Vector3 _angles)
		{
			return AngleAxis(_angles.y, Vector3.up) * AngleAxis(_angles.x, new Vector3(1f, 0f, 0f)) * AngleAxis(_angles.z, Vector3.forward);
		}

		// Faces the direction with the world's up kept up; a zero direction gives identity.
		public static Quaternion LookRotation(Vector3 _forward)
		{
			Vector3 f = _forward.normalized;
			if (f.sqrMagnitude == 0f)
				return identity;
			return Euler(new Vector3(-MathF.Asin(f.y) * 180f / MathF.PI, MathF.Atan2(f.x, f.z) * 180f / MathF.PI, 0f));
		}

		public static Quaternion Inverse(Quaternion _q)
		{
			return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w);
		}

		public static Quaternion operator *(Quaternion _a, Quaternion _b)
		{
			return new Quaternion(
				_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
				_a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
				_a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
				_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
		}

		public static Vector3 operator *(Quaternion _q, Vector3 _v)
		{
			Vector3 axis = new Vector3(_q.x, _q.y, _q.z);
			Vector3 t = 2f * Vector3.Cross(axis, _v);
			return _v + _q.w * t + Vector3.Cross(axis, t);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public static readonly Color red = new Color(1f, 0f, 0f);
		public static readonly Color yellow = new Color(1f, 0.92f, 0.016f);
		public static readonly Color green = new Color(0f, 1f, 0f);
		public static readonly Color white = new Color(1f, 1f, 1f);
		public static readonly Color clear = new Color(0f, 0f, 0f, 0f);

		public Color(float _r, float _g, float _b, float _a = 1f)
		{
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}

		public static Color Lerp(Color _from, Color _to, float _t)
		{
			_t = Math.Clamp(_t, 0f, 1f);
			return new Color(_from.r + (_to.r - _from.r) * _t, _from.g + (_to.g - _from.g) * _t, _from.b + (_to.b - _from.b) * _t, _from.a + (_to.a - _from.a) * _t);
		}
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;

		public static float Atan2(float _y, float _x)
		{
			return MathF.Atan2(_y, _x);
		}

		public static float Max(float _a, float _b)
		{
			return MathF.Max(_a, _b);
		}

		public static float Clamp(float _value, float _min, float _max)
		{
			return _value < _min ? _min : _value > _max ? _max : _value;
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		// Setting the seed makes what follows repeatable.
		public static int seed
		{
			// A seed repeats only this generator's own System.Random sequence, not the numbers
			// Unity draws for the same seed.
			set { generator = new System.Random(value); }
		}

		// The maximum is excluded.
		public static int Range(int _min, int _max)
		{
			return _max > _min ? generator.Next(_min, _max) : _min;
		}

		/// <summary>
		/// The maximum is never returned here, while Unity's float Range includes both ends.
		/// </summary>
		public static float Range(float _min, float _max)
		{
			return _min + (float)generator.NextDouble() * (_max - _min);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform
		{
			// With no collider this throws, where Unity gives null; Unity also gives the attached
			// Rigidbody's transform before the collider's.
			get { return collider.transform; }
		}
	}
}
