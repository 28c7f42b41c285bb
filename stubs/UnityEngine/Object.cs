// Stand-in for the Unity engine: its object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
// Plain: it keeps the state that the game's scripts set and runs their messages as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int s_nextId = 1;
		int m_id = s_nextId++;
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }
		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_id = s_nextId++;
			return copy;
		}
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return m_id; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_destroyed); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.DestroyLater(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub, which destroys the object either way.
		/// Unity refuses to destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, false); }
		public static Object Instantiate(Object original, Transform parent) { return Engine.Clone(original, parent, false); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Engine.Clone(original, parent, instantiateInWorldSpace); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.m_components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_inScene;      // a root made in the scene; assets (prefabs) are outside it
		internal bool m_placeholder;  // a blank stand-in for a serialized asset that isn't written
		internal Type m_lazyGroup;    // a placeholder's single GameObject part: the script whose code, looking above it, makes its group
		internal Dictionary<Type, GameObject> m_plannedParts;  // a placeholder prefab's parts made but not yet filled, by type
		internal int m_autoDepth;     // how many auto-made blank children lie above this one
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_inScene = inScene;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parent) if (!t.m_gameObject.m_activeSelf) return false;
				return true;
			}
		}
		internal bool inScene { get { return m_transform.root.m_gameObject.m_inScene; } }
		internal bool isPlaceholder
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parent) if (t.m_gameObject.m_placeholder) return true;
				return false;
			}
		}
		internal bool isLive { get { return !m_destroyed && inScene && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool wasLive = isLive;
			m_activeSelf = value;
			if (!wasLive && isLive) Engine.Activate(this);
			else if (wasLive && !isLive) Engine.Deactivate(this);
		}
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return m_transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in req.m_types)
					if (Existing(t) == null) AddComponent(t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (isPlaceholder) Engine.FillSerializedFields(c);
			Engine.InitSerializedFields(c, 0);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary>
		/// Unity's GetComponent never adds anything. Here, a miss on a placeholder that is not
		/// destroyed adds a blank component of the asked-for concrete Component type and returns
		/// it; any other miss gives null.
		/// </summary>
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
			// (but a VR list's wrap content is no panel: its scroll view's is above it)
			if (isPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !m_destroyed
				&& !(type == typeof(UIPanel) && m_components.Exists(Engine.IsVrWrap)))
				return AddComponent(type);
			return null;
		}
		/// <summary>The stand-ins' own lookup: a component that is there, never a blank one.</summary>
		internal T Existing<T>() where T : class { return Existing(typeof(T)) as T; }
		internal Component Existing(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Engine.Collect<T>(this, false, true, false); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = Engine.Collect<T>(this, true, includeInactive, false);
			// A placeholder gives what is asked for, as GetComponent does: the prefab had it somewhere in it.
			return all.Length > 0 ? all[0] : isPlaceholder ? GetComponent<T>() : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			T[] all = Engine.Collect<T>(this, true, includeInactive, false);
			// When nothing is found under a placeholder, this returns Engine.TaggedItems instead
			// of the empty array Unity would give.
			return all.Length > 0 || !isPlaceholder ? all : Engine.TaggedItems<T>(this);
		}
		public T GetComponentInParent<T>()
		{
			T[] all = Engine.Collect<T>(this, false, false, true);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return Engine.Collect<T>(this, false, includeInactive, true); }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options); }
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			// Every object in the walk is sent with DontRequireReceiver, whatever options says, so
			// no missing-receiver error is raised here. Unity reports one when nothing in the
			// hierarchy takes the message.
			Engine.Send(this, methodName, parameter, parameter != null, SendMessageOptions.DontRequireReceiver);
			foreach (Transform t in m_transform) if (t.gameObject.activeInHierarchy) t.gameObject.BroadcastMessage(methodName, parameter, options);
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != first) continue;
				if (slash < 0) return go;
				if (name.StartsWith("/") && go.transform.parent != null) continue;
				Transform found = go.transform.FindExisting(path.Substring(slash + 1));
				if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }
		public override string name { get { return m_gameObject == null ? base.name : m_gameObject.name; } set { if (m_gameObject != null) m_gameObject.name = value; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		internal T Existing<T>() where T : class { return m_gameObject.Existing<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_gameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_gameObject.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (m_gameObject != null && m_gameObject.isLive && Engine.IsAwake(this))
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal void SetEnabledQuietly(bool value) { m_enabled = value; }
		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal MonoBehaviour m_owner;
		internal bool m_done;
		internal object m_waiting;
		internal float m_resumeAt;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
	}
}
