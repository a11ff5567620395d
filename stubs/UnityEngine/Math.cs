// Stand-in for the Unity 4 engine (UnityEngine): vectors, rotations, matrices, colours, rects and
// random numbers, computed for real with Unity's conventions (left-handed, y up, Euler applies z,
// then x, then y; angles in degrees).
using System;
using System.Globalization;

namespace UnityEngine {
	public static class Mathf {
		public const float PI = 3.14159274f;
		public const float Rad2Deg = 180f / PI;

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp(t, 0f, 1f);
		}

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static int FloorToInt(float f) {
			return (int)Math.Floor(f);
		}

		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Sign(float f) {
			return f >= 0f ? 1f : -1f;
		}

		public static int Min(int a, int b) {
			return a < b ? a : b;
		}

		public static int Max(int a, int b) {
			return a > b ? a : b;
		}

		public static float Sqrt(float f) {
			return (float)Math.Sqrt(f);
		}

		public static float Sin(float f) {
			return (float)Math.Sin(f);
		}
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static float Distance(Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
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

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1E-05f ? this / m : zero;
			}
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		/// <summary>
		/// Dot and Cross are internal in this stub, though public in Unity, so only stub code can
		/// call them.
		/// </summary>
		internal static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		/// <summary>
		/// Approximate, as Unity's: equal when less than about 1e-5 apart.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return Dot(d, d) < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) {
			if (!(other is Vector3)) return false;
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode() {
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		const double DEG = 180.0 / Math.PI;

		public float x;
		public float y;
		public float z;
		public float w;

		/// <summary>
		/// This constructor, AngleAxis and Inverse are internal in this stub, so game code can't
		/// call them as it can Unity's public ones.
		/// </summary>
		internal Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		internal static Quaternion AngleAxis(float angle, Vector3 axis) {
			axis = axis.normalized;
			double h = angle / DEG / 2;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		internal static Quaternion Inverse(Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		/// <summary>
		/// Rotates z degrees about z, then x about x, then y about y.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) {
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>
		/// The angles Euler takes back, each in 0..360.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				double m12 = 2.0 * (y * z - w * x);
				double ex, ey, ez;
				if (Math.Abs(m12) < 0.999999) {
					ex = Math.Asin(-m12);
					ey = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
					ez = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
				}
				else {
					ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
					ey = Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3(Wrap(ex * DEG), Wrap(ey * DEG), Wrap(ez * DEG));
			}
		}

		static float Wrap(double degrees) {
			float f = (float)(degrees < 0 ? degrees + 360.0 : degrees);
			return f >= 360f ? f - 360f : f;
		}

		public static Quaternion LookRotation(Vector3 forward) {
			return LookRotation(forward, Vector3.up);
		}

		/// <summary>
		/// Turns the z axis onto forward and the y axis as near upwards as it can go; a zero
		/// forward gives identity.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(upwards, f).normalized;
			if (r == Vector3.zero) return FromToRotation(Vector3.forward, f);
			Vector3 u = Vector3.Cross(f, r);
			double trace = r.x + u.y + f.z;
			double qx, qy, qz, qw;
			if (trace > 0) {
				double s = Math.Sqrt(trace + 1.0) * 2;
				qw = s / 4; qx = (u.z - f.y) / s; qy = (f.x - r.z) / s; qz = (r.y - u.x) / s;
			}
			else if (r.x > u.y && r.x > f.z) {
				double s = Math.Sqrt(1.0 + r.x - u.y - f.z) * 2;
				qw = (u.z - f.y) / s; qx = s / 4; qy = (u.x + r.y) / s; qz = (f.x + r.z) / s;
			}
			else if (u.y > f.z) {
				double s = Math.Sqrt(1.0 + u.y - r.x - f.z) * 2;
				qw = (f.x - r.z) / s; qx = (u.x + r.y) / s; qy = s / 4; qz = (f.y + u.z) / s;
			}
			else {
				double s = Math.Sqrt(1.0 + f.z - r.x - u.y) * 2;
				qw = (r.y - u.x) / s; qx = (f.x + r.z) / s; qy = (f.y + u.z) / s; qz = s / 4;
			}
			return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
		}

		/// <summary>
		/// The shortest rotation from one direction onto another; identity when either is zero.
		/// </summary>
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
			Vector3 a = fromDirection.normalized;
			Vector3 b = toDirection.normalized;
			float d = Vector3.Dot(a, b);
			if (d < -0.999999f) {
				Vector3 axis = Vector3.Cross(new Vector3(1f, 0f, 0f), a);
				if (axis.magnitude < 1E-05f) axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		static Quaternion Normalize(Quaternion q) {
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp(t, 0f, 1f);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			double wa = 1 - t, wb = t;
			if (dot < 0.9995) {
				double theta = Math.Acos(dot), sin = Math.Sin(theta);
				wa = Math.Sin((1 - t) * theta) / sin;
				wb = Math.Sin(t * theta) / sin;
			}
			return Normalize(new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w)));
		}

		public void ToAngleAxis(out float angle, out Vector3 axis) {
			double cw = Math.Max(-1.0, Math.Min(1.0, w));
			angle = (float)(2.0 * Math.Acos(cw) * DEG);
			double s = Math.Sqrt(1.0 - cw * cw);
			axis = s < 1E-06 ? new Vector3(1f, 0f, 0f) : new Vector3((float)(x / s), (float)(y / s), (float)(z / s));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	/// <summary>
	/// Row-major: mRC is row R, column C; vectors are columns.
	/// </summary>
	public struct Matrix4x4 {
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			Vector3 r = q * new Vector3(s.x, 0f, 0f), u = q * new Vector3(0f, s.y, 0f), f = q * new Vector3(0f, 0f, s.z);
			return new Matrix4x4 {
				m00 = r.x, m01 = u.x, m02 = f.x, m03 = pos.x,
				m10 = r.y, m11 = u.y, m12 = f.y, m13 = pos.y,
				m20 = r.z, m21 = u.z, m22 = f.z, m23 = pos.z,
				m33 = 1f
			};
		}

		/// <summary>
		/// Gauss-Jordan with partial pivoting; a singular matrix gives the zero matrix.
		/// </summary>
		public Matrix4x4 inverse {
			get {
				double[,] a = {
					{ m00, m01, m02, m03, 1, 0, 0, 0 }, { m10, m11, m12, m13, 0, 1, 0, 0 },
					{ m20, m21, m22, m23, 0, 0, 1, 0 }, { m30, m31, m32, m33, 0, 0, 0, 1 } };
				for (int c = 0; c < 4; c++) {
					int p = c;
					for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
					if (Math.Abs(a[p, c]) < 1e-12) return new Matrix4x4();
					for (int k = 0; k < 8; k++) { double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t; }
					double d = a[c, c];
					for (int k = 0; k < 8; k++) a[c, k] /= d;
					for (int r = 0; r < 4; r++) {
						if (r == c) continue;
						double f = a[r, c];
						for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
					}
				}
				return new Matrix4x4 {
					m00 = (float)a[0, 4], m01 = (float)a[0, 5], m02 = (float)a[0, 6], m03 = (float)a[0, 7],
					m10 = (float)a[1, 4], m11 = (float)a[1, 5], m12 = (float)a[1, 6], m13 = (float)a[1, 7],
					m20 = (float)a[2, 4], m21 = (float)a[2, 5], m22 = (float)a[2, 6], m23 = (float)a[2, 7],
					m30 = (float)a[3, 4], m31 = (float)a[3, 5], m32 = (float)a[3, 6], m33 = (float)a[3, 7]
				};
			}
		}

		/// <summary>
		/// The rotation and scale part only, without translation.
		/// </summary>
		public Vector3 MultiplyVector(Vector3 v) {
			return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z);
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

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect {
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }

		public Rect(float x, float y, float width, float height) : this() {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }

		public bool Contains(Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
	}

	public static class Random {
		static readonly System.Random rng = new System.Random();

		/// <summary>
		/// Both ends inclusive.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)rng.NextDouble() * (max - min);
		}

		/// <summary>
		/// max exclusive; min when the range is empty.
		/// </summary>
		public static int Range(int min, int max) {
			return max > min ? rng.Next(min, max) : min;
		}

		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (Vector3.Dot(v, v) <= 1f) return v;
				}
			}
		}

		public static Vector3 onUnitSphere {
			get {
				while (true) {
					Vector3 v = insideUnitSphere;
					float m = v.magnitude;
					if (m > 1E-03f) return v / m;
				}
			}
		}
	}
}
