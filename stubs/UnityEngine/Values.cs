// Stand-in for the Unity engine (5.x API), not the engine: the value types, Mathf and Random that
// the game's scripts use, computed plainly.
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

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 down { get { return new Vector2(0, -1); } }
		public float magnitude { get { return (float) System.Math.Sqrt(x*x + y*y); } }
		public Vector2 normalized { get { return magnitude > 1e-5f ? this/magnitude : zero; } }

		public void Normalize()
		{
			this = normalized;
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		/// <summary>
		/// The unsigned angle in degrees between two directions.
		/// </summary>
		public static float Angle(Vector2 from, Vector2 to)
		{
			float lengths = from.magnitude*to.magnitude;
			if (lengths < 1e-10f)
			{
				return 0;
			}
			double cos = System.Math.Clamp((from.x*to.x + from.y*to.y)/lengths, -1.0, 1.0);
			return (float) (System.Math.Acos(cos)*180/System.Math.PI);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x*d, a.y*d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x/d, a.y/d); }
		/// <summary>
		/// An exact comparison in this stub, unlike Unity, whose Vector2 == treats vectors closer
		/// than about 1e-5 as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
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

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float) System.Math.Sqrt(x*x + y*y + z*z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x*d, a.y*d, a.z*d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x/d, a.y/d, a.z/d); }
	}

	/// <summary>
	/// The game is 2D and only ever turns about z, so this keeps the three Euler angles, * adds
	/// them, and a point is turned about z alone.
	/// </summary>
	public struct Quaternion
	{
		private Vector3 angles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(Vector3 euler)
		{
			Quaternion q = new Quaternion();
			q.angles = euler;
			return q;
		}

		public Vector3 eulerAngles { get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return Euler(a.angles + b.angles); }

		internal Quaternion inverse { get { return Euler(angles*-1); } }

		internal Vector3 Turn(Vector3 p)
		{
			double r = angles.z*System.Math.PI/180;
			float cos = (float) System.Math.Cos(r), sin = (float) System.Math.Sin(r);
			return new Vector3(p.x*cos - p.y*sin, p.x*sin + p.y*cos, p.z);
		}

		private static float Wrap(float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			t = System.Math.Clamp(t, 0, 1);
			return a + (b - a)*t;
		}

		public static float Abs(float f) { return System.Math.Abs(f); }
		public const float Rad2Deg = (float) (180/System.Math.PI);

		public static float Atan2(float y, float x) { return (float) System.Math.Atan2(y, x); }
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

		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		/// <summary>
		/// Internal in this stub, while Unity's Color.white is public.
		/// </summary>
		internal static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		// (host) Makes the draws that follow repeatable.
		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max > min ? generator.Next(min, max) : min;
		}

		/// <summary>
		/// Both bounds are included.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (max - min)*(generator.Next(0x1000001)/(float) 0x1000000);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 point;
				do
				{
					point = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
				}
				while (point.magnitude > 1);
				return point;
			}
		}
	}
}
