// Stand-in for the Unity 4 engine (UnityEngine): the object model. Objects, game objects and their
// components, the transform hierarchy, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		/// <summary>
		/// A destroyed object equals null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return (other == null || other is Object) && this == (Object)other;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		/// <summary>
		/// A live copy of the whole tree, named "(Clone)", at the root of the scene; its components
		/// then get Awake and OnEnable, and Start later.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Fill(map);
			foreach (Component c in copy.Tree(false)) Loop.Wake(c);
			return map[original];
		}

		/// <summary>
		/// Copies the object and its children with their components, unparented and silent.
		/// </summary>
		static GameObject Copy(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true), false);
			}
			foreach (Transform child in source.transform.children) {
				GameObject cc = Copy(child.gameObject, map);
				cc.transform.SetParent(copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Copies every component's fields shallowly (arrays as new arrays), pointing references
		/// into the copied tree at the copies. Readonly fields keep what the constructor made.
		/// </summary>
		static void Fill(Dictionary<Object, Object> map) {
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.IsInitOnly) continue;
						// Every field not readonly is copied, private ones without SerializeField
						// included, and a List or an instance of a serializable class is shared
						// with the original, so changing one changes both; Unity copies only
						// serialized fields and gives the clone its own lists and serializable
						// instances.
						f.SetValue(pair.Value, Repoint(f.GetValue(pair.Key), map));
					}
				}
			}
		}

		static object Repoint(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (!ReferenceEquals(o, null) && map.ContainsKey(o)) return map[o];
			Array array = value as Array;
			if (array == null) return value;
			array = (Array)array.Clone();
			if (array.Rank == 1) for (int i = 0; i < array.Length; i++) array.SetValue(Repoint(array.GetValue(i), map), i);
			return array;
		}

		/// <summary>
		/// At the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj) Loop.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) {
			Loop.Kill(obj);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type type;

		public RequireComponent(Type requiredComponent) {
			type = requiredComponent;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		/// <summary>
		/// Set on the root made by Host.CreatePrefab: its tree is outside the scene.
		/// </summary>
		internal bool prefab;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			Loop.objects.Add(this);
			transform = (Transform)Attach(new Transform(), false);
		}

		public GameObject(string name, params Type[] components) : this(name) {
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get; private set; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		internal bool inScene {
			get {
				Transform t = transform;
				while (t.parent != null) t = t.parent;
				return !t.gameObject.prefab;
			}
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating sends OnDisable through the tree; activating sends Awake (first time) and
		/// OnEnable.
		/// </summary>
		public void SetActive(bool value) {
			if (active == value) return;
			List<Component> changed = value ? null : activeInHierarchy ? Tree(true) : new List<Component>();
			active = value;
			if (value) changed = activeInHierarchy ? Tree(true) : new List<Component>();
			if (!inScene) return;
			foreach (Component c in changed) {
				if (value) Loop.Wake(c);
				else Loop.Disable(c);
			}
		}

		/// <summary>
		/// Components of this object and its children, depth first; with activeOnly, inactive
		/// objects and what is under them are left out.
		/// </summary>
		internal List<Component> Tree(bool activeOnly) {
			List<Component> list = new List<Component>();
			Collect(list, activeOnly);
			return list;
		}

		void Collect(List<Component> list, bool activeOnly) {
			if (activeOnly && !active) return;
			list.AddRange(components);
			foreach (Transform child in transform.children) child.gameObject.Collect(list, activeOnly);
		}

		internal Component Attach(Component c, bool wake) {
			c.go = this;
			components.Add(c);
			Loop.components.Add(c);
			if (wake) Loop.Wake(c);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds what [RequireComponent] asks for first; Awake and OnEnable follow when the object
		/// is active in the scene.
		/// </summary>
		public Component AddComponent(Type componentType) {
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(r.type) == null) AddComponent(r.type);
			}
			return Attach((Component)Activator.CreateInstance(componentType, true), true);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component {
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return Tree(true).FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		public void SendMessage(string methodName) {
			Loop.Send(this, methodName, false, null);
		}

		public void SendMessage(string methodName, object value) {
			Loop.Send(this, methodName, true, value);
		}

		/// <summary>
		/// An active scene object of that name; "/name" looks at roots only.
		/// </summary>
		public static GameObject Find(string name) {
			// Only a plain name or "/name" matches here; a path such as "parent/child", which
			// Unity's Find follows down the hierarchy, finds nothing in this stub.
			bool root = name.StartsWith("/");
			if (root) name = name.Substring(1);
			foreach (GameObject g in Loop.objects) {
				if (g.name == name && (!root || g.transform.parent == null) && g.activeInHierarchy && g.inScene) return g;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Loop.objects.FindAll(g => g.tag == tag && g.activeInHierarchy && g.inScene).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, enabledCalled, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public override string name {
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag {
			get { return go.tag; }
			set { go.tag = value; }
		}

		public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return go.GetComponent<ParticleSystem>(); } }

		public Component GetComponent(Type type) {
			return go.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component {
			return go.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component {
			return go.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return go.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName) {
			go.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value) {
			go.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (value) Loop.Enable(this);
				else Loop.Disable(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Runs the routine to its first yield now; it resumes in later frames.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Loop.StartCoroutine(this, routine);
		}
	}

	public sealed class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>
		/// Keeps the world position and rotation, as Unity's setter does.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value) {
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// No scale is kept here, so a point is only rotated and moved; Unity's TransformPoint also
		/// applies the scale, and the two agree only at unit scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 position) {
			return this.position + rotation * position;
		}

		public Vector3 InverseTransformPoint(Vector3 position) {
			return Quaternion.Inverse(rotation) * (position - this.position);
		}

		public void LookAt(Transform target) {
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Transform target, Vector3 worldUp) {
			LookAt(target.position, worldUp);
		}

		public void LookAt(Vector3 worldPosition) {
			LookAt(worldPosition, Vector3.up);
		}

		void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		/// <summary>
		/// A direct child of that name, active or not.
		/// </summary>
		public Transform Find(string name) {
			// A path such as "a/b", which Unity's Transform.Find follows down the hierarchy, finds
			// nothing in this stub.
			return children.Find(c => c.name == name);
		}
	}
}
