// Stand-in for the Unity engine (5.x API), not the engine: the built-in components that the game's
// scripts read and write. Renderers hold their values and draw nothing; colliders have shapes for
// overlaps and rays and no collision response.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool enableEmission = true;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
		public int fontSize;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public abstract class Collider2D : Behaviour
	{
		// (host)
		public bool isTrigger;

		internal Vector2 center { get { return transform.position; } }

		/// <summary>
		/// The distance along a unit direction at which the ray from origin meets the shape: 0 when
		/// the shape holds the origin, below 0 when it misses.
		/// </summary>
		internal abstract float Cast(Vector2 origin, Vector2 direction);

		// The shape is a box of this half size, rounded by this radius.
		internal virtual Vector2 halfSize { get { return Vector2.zero; } }
		internal virtual float rounding { get { return 0; } }
	}

	/// <summary>
	/// Axis-aligned and centred on the transform; rotation and scale are ignored.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 halfSize { get { return size/2; } }

		internal override float Cast(Vector2 origin, Vector2 direction)
		{
			float near = 0, far = float.MaxValue;
			Vector2 offset = origin - center;
			if (Slab(offset.x, direction.x, size.x/2, ref near, ref far) && Slab(offset.y, direction.y, size.y/2, ref near, ref far))
			{
				return near;
			}
			return -1;
		}

		private static bool Slab(float offset, float direction, float half, ref float near, ref float far)
		{
			if (direction == 0)
			{
				return System.Math.Abs(offset) <= half;
			}
			float enter = (-half - offset)/direction, leave = (half - offset)/direction;
			near = System.Math.Max(near, System.Math.Min(enter, leave));
			far = System.Math.Min(far, System.Math.Max(enter, leave));
			return near <= far;
		}
	}

	/// <summary>
	/// Centred on the transform; scale is ignored.
	/// </summary>
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override float rounding { get { return radius; } }

		internal override float Cast(Vector2 origin, Vector2 direction)
		{
			Vector2 offset = origin - center;
			float along = offset.x*direction.x + offset.y*direction.y;
			float outside = offset.x*offset.x + offset.y*offset.y - radius*radius;
			if (outside <= 0)
			{
				return 0;
			}
			float discriminant = along*along - outside;
			return along > 0 || discriminant < 0 ? -1 : -along - (float) System.Math.Sqrt(discriminant);
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		private float max = 1;
		private float current;

		public float maxValue
		{
			get { return max; }
			set
			{
				max = value;
				this.value = current;
			}
		}

		/// <summary>
		/// Kept within 0..maxValue.
		/// </summary>
		public float value
		{
			get { return current; }
			set { current = System.Math.Max(0, System.Math.Min(value, max)); }
		}
	}
}
