// Stand-in for the Unity engine (5.x API), not the engine: objects, their components and the
// transform hierarchy. It renders nothing.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal virtual bool destroyed { get { return false; } }

		/// <summary>
		/// A destroyed object counts as null, as in the engine.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Copies a GameObject with its children and components; a reference to an object inside the
		/// copied hierarchy points into the copy, any other is kept.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject) original, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, copies);
				}
			}
			copy.name = original.name + "(Clone)";
			// This stub always activates the clone, unlike Unity, where a copy of an inactive
			// object stays inactive.
			copy.SetActive(true);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return copy;
		}

		private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.components)
			{
				if (!(component is Transform))
				{
					Component added = (Component) System.Activator.CreateInstance(component.GetType());
					added.gameObject = copy;
					copy.components.Add(added);
					copies[component] = added;
				}
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
		{
			for (System.Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
				                                           BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(from);
					Object copy;
					if (value is Object && copies.TryGetValue((Object) value, out copy))
					{
						value = copy;
					}
					field.SetValue(to, value);
				}
			}
		}

		/// <summary>
		/// The GameObject and its children leave the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Only GameObjects are accepted here, and a component throws InvalidCastException.
			// Unity destroys just that component.
			Engine.doomed.Add((GameObject) obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject) obj).kept = true;
		}

		// (host) The active objects, or the components of active objects, of that type in creation
		// order.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject o in Engine.objects)
			{
				if (o.activeInHierarchy)
				{
					if (o is T)
					{
						found.Add(o as T);
					}
					foreach (Component component in o.components)
					{
						if (component is T)
						{
							found.Add(component as T);
						}
					}
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool removed;
		internal bool kept;

		public string tag = "Untagged";
		public int layer;

		// (host) The new object joins the scene.
		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal override bool destroyed { get { return removed; } }
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// The first component of T or derived from it, disabled ones too; null when none.
		/// </summary>
		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T) (object) component;
				}
			}
			return default(T);
		}

		// (host)
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(o => o.activeInHierarchy && o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool destroyed { get { return gameObject.removed; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Looks on this object, then on each of its parents.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// Setting it keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		private Vector3 lossyScale { get { return parent == null ? localScale : Scale(parent.lossyScale, localScale, false); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation.Turn(Scale(parent.lossyScale, localPosition, false)); }
			set { localPosition = parent == null ? value : Scale(parent.lossyScale, parent.rotation.inverse.Turn(value - parent.position), true); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation*localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse*value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// A direct child of that name, else null.
		/// </summary>
		public Transform Find(string name)
		{
			// This matches only a direct child by exact name. Unity's Transform.Find also takes a
			// path with slashes.
			return children.Find(child => child.name == name);
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation*Quaternion.Euler(eulers);
		}

		private static Vector3 Scale(Vector3 scale, Vector3 v, bool divide)
		{
			return divide ? new Vector3(v.x/scale.x, v.y/scale.y, v.z/scale.z) : new Vector3(v.x*scale.x, v.y*scale.y, v.z*scale.z);
		}
	}
}
