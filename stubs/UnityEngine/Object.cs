// Stand-in for the Unity engine (not Unity itself): game objects, components, transforms and
// colliders, with only the members that the game's scripts call. Messages such as Awake, Start and
// Update are called by name through reflection, as Unity does. The host drives it through Host.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_isDestroyed;

		internal virtual bool isDestroyed() {
			return m_isDestroyed;
		}

		// False for null and for destroyed objects, as in `if(!sphere.owner)`.
		public static implicit operator bool(Object obj) {
			return (object)obj != null && !obj.isDestroyed();
		}

		public static Object FindObjectOfType(Type type) {
			foreach(GameObject obj in GameObject.m_objects) {
				if(!obj.activeInHierarchy) continue;
				foreach(Component component in obj.m_components)
					if(type.IsInstanceOfType(component)) return component;
			}
			return null;
		}

		// Keeps the object, with its root and children, when another level loads.
		public static void DontDestroyOnLoad(Object target) {
			GameObject obj = target as GameObject ?? ((Component)target).gameObject;
			obj.root().m_isKept = true;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> m_objects = new List<GameObject>();

		internal List<Component> m_components = new List<Component>();
		internal bool m_isKept;
		private bool m_isActiveSelf = true;

		public string name = "New Game Object";
		public Transform transform { get; private set; }

		public GameObject() {
			transform = new Transform();
			transform.gameObject = this;
			m_components.Add(transform);
			m_objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return m_isActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			m_components.Add(component);
			if(activeInHierarchy && !Host.m_isLoading) component.awake();
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component component in m_components)
				if(component is T) return (T)component;
			return null;
		}

		public void SetActive(bool value) {
			m_isActiveSelf = value;
			if(value && !Host.m_isLoading) awakeTree();
		}

		// The first active object with that name.
		public static GameObject Find(string name) {
			foreach(GameObject obj in m_objects)
				if(obj.name == name && obj.activeInHierarchy) return obj;
			return null;
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value) {
			foreach(Component component in m_components.ToArray())
				component.call(methodName, value);
		}

		internal GameObject root() {
			return transform.parent == null ? this : transform.parent.gameObject.root();
		}

		// Awake for every behaviour of this object and its children that is now active.
		internal void awakeTree() {
			if(!activeInHierarchy) return;
			foreach(Component component in m_components.ToArray())
				if(!component.m_isAwake) component.awake();
			foreach(Transform child in transform.m_children.ToArray())
				child.gameObject.awakeTree();
		}
	}

	public class Component : Object
	{
		private static Dictionary<(Type, string), MethodInfo> m_methods = new Dictionary<(Type, string), MethodInfo>();

		internal bool m_isAwake;
		internal bool m_isStarted;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		internal override bool isDestroyed() {
			return m_isDestroyed || gameObject.m_isDestroyed;
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		// Searches this object, then its active children, depth first.
		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			foreach(Transform child in transform.m_children) {
				if(found != null) break;
				if(child.gameObject.activeInHierarchy) found = child.GetComponentInChildren<T>();
			}
			return found;
		}

		internal void awake() {
			m_isAwake = true;
			call("Awake", null);
		}

		// Calls the named method, private ones included, with the value when it takes one.
		internal void call(string methodName, object value) {
			MethodInfo method;
			if(!m_methods.TryGetValue((GetType(), methodName), out method)) {
				method = Array.Find(GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
					m => m.Name == methodName && m.GetParameters().Length <= 1);
				m_methods[(GetType(), methodName)] = method;
			}
			if(method == null) return;
			try {
				method.Invoke(this, method.GetParameters().Length == 1 ? new object[]{value} : null);
			}
			catch(TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		internal List<Transform> m_children = new List<Transform>();
		private Transform m_parent;

		public Vector3 position;
		// Where LookAt turned the transform: the unit vector it faces.
		public Vector3 forward = new Vector3(0, 0, 1);

		public Transform parent {
			get { return m_parent; }
			set {
				if(m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if(value != null) value.m_children.Add(this);
			}
		}

		// A child by its path of names, "a/b/c"; inactive children are found too.
		public Transform Find(string path) {
			Transform found = this;
			foreach(string name in path.Split('/')) {
				found = found.m_children.Find(child => child.gameObject.name == name);
				if(found == null) return null;
			}
			return found;
		}

		public void LookAt(Vector3 target) {
			Vector3 dir = new Vector3(target.x - position.x, target.y - position.y, target.z - position.z);
			float length = (float)Math.Sqrt(dir.x * dir.x + dir.y * dir.y + dir.z * dir.z);
			if(length > 0) forward = new Vector3(dir.x / length, dir.y / length, dir.z / length);
		}
	}

	// A box of the given size around the object's position. A trigger sends OnTriggerEnter and
	// OnTriggerExit when another collider starts or stops overlapping it (see Host.step).
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool overlaps(Collider other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 <= size.x + other.size.x
				&& Math.Abs(a.y - b.y) * 2 <= size.y + other.size.y
				&& Math.Abs(a.z - b.z) * 2 <= size.z + other.size.z;
		}
	}
}
