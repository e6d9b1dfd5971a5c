// A stand-in for the Unity engine: objects, game objects, components and transforms, with
// Instantiate, Destroy, messages and Unity's rule that a destroyed object equals null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Equals compares references only, unlike Unity, where Equals follows the same rule as ==
		/// and treats a destroyed object as equal to null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			Transform t = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Instantiate(original, t.position, t.localRotation);
		}

		/// <summary>
		/// Clones the object with its children and components, field values included; references to
		/// parts of the original point at the clone's own parts. The clone is live and awakes at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = source.Clone(map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				bool script = pair.Key is MonoBehaviour;
				for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Unity copies what a scene saves: a script's public fields, an engine part's state.
						if (script && !f.IsPublic) continue;
						// Unlike Unity, [SerializeField] and [NonSerialized] are not consulted
						// here. A field whose type Unity does not serialize, such as a Dictionary,
						// is copied by reference instead of being left at its default.
						object v = f.GetValue(pair.Key), mapped;
						f.SetValue(pair.Value, v != null && map.TryGetValue(v, out mapped) ? mapped : v);
					}
				}
			}
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			Engine.roots.Add(clone);
			Engine.Awake(clone);
			object result;
			map.TryGetValue(original, out result);
			return (Object)result;
		}

		/// <summary>Removes the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.destroys.Add(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		private Transform t;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			t = new Transform();
			t.gameObject = this;
			Engine.roots.Add(this);
		}

		public Transform transform { get { return t; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component
		{
			// None of the script's messages run here, unlike Unity, which calls Awake inside
			// AddComponent.
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Tree().SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToArray();
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		/// <summary>The object and all below it, parents first.</summary>
		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in t.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree())
					yield return g;
		}

		/// <summary>
		/// Unity reads a name containing a slash as a path down the hierarchy; this stub matches
		/// whole names only.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.Live().FirstOrDefault(g => g.name == name);
		}

		/// <summary>
		/// A method name that no script on the object has is skipped silently here, while Unity's
		/// default for SendMessage reports a missing receiver as an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				b.Call(methodName, value);
		}

		public void BroadcastMessage(string methodName)
		{
			foreach (GameObject g in Tree().ToArray())
				g.SendMessage(methodName);
		}

		internal GameObject Clone(Dictionary<object, object> map)
		{
			GameObject g = new GameObject(name);
			Engine.roots.Remove(g);
			g.tag = tag;
			g.t.localPosition = t.localPosition;
			g.t.localRotation = t.localRotation;
			g.t.localScale = t.localScale;
			map[this] = g;
			map[t] = g.t;
			foreach (Component c in components)
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = g;
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in t.children)
			{
				GameObject cg = child.gameObject.Clone(map);
				cg.t.parent = g.t;
				cg.t.localPosition = child.localPosition;
				cg.t.localRotation = child.localRotation;
			}
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Pending { behaviour = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		/// <summary>Calls the method of that name, private ones too, with the value where it takes one.</summary>
		internal void Call(string methodName, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			int n = m.GetParameters().Length;
			try
			{
				m.Invoke(this, args.Take(n).ToArray());
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		/// <summary>Setting the parent keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Only the world position is kept; Unity keeps world rotation and scale too when
				// the parent changes.
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else Engine.roots.Add(gameObject);
				position = world;
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		internal Vector3 TransformPoint(Vector3 v) { return position + rotation * Vector3.Scale(localScale, v); }

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
	}
}
