// Stand-in for the Unity engine: the player loop. It keeps the scene's objects, sends the script messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), runs coroutines and Invoke, destroys at
// the end of the frame, clones hierarchies for Instantiate and fills blank placeholders for unwritten assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>How many blank entries a placeholder's null array of objects gets.</summary>
		public const int PLACEHOLDER_ARRAY_LENGTH = 40;
		/// <summary>How many blank items a placeholder's grid holds (a row of icons, as the shortcut bar's eight).</summary>
		public const int PLACEHOLDER_GRID_LENGTH = 8;
		const int PLACEHOLDER_MAX_DEPTH = 10;
		const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<Component> s_behaviours = new List<Component>();
		static readonly HashSet<Component> s_awake = new HashSet<Component>();
		static readonly HashSet<Component> s_started = new HashSet<Component>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		class Invocation { public MonoBehaviour target; public string method; public float due; public float repeat; }
		static readonly List<Invocation> s_invokes = new List<Invocation>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

		/// <summary>Runs one frame: Start, Update, Invoke, coroutines, LateUpdate, end of frame, destruction.</summary>
		public static void RunFrame()
		{
			Time.Advance();
			foreach (Component c in s_behaviours.ToArray())
				if (Runs(c) && s_started.Add(c)) Call(c, "Start");
			foreach (Component c in s_behaviours.ToArray())
				if (Runs(c) && s_started.Contains(c)) Call(c, "Update");
			foreach (Invocation inv in s_invokes.ToArray())
			{
				if (inv.target == null) { s_invokes.Remove(inv); continue; }
				if (Time.time < inv.due || !inv.target.gameObject.isLive) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat; else s_invokes.Remove(inv);
				Send(inv.target, inv.method, null, false);
			}
			StepCoroutines(false);
			ParticleSystem.StepAll();
			Animation.StepAll();
			foreach (Component c in s_behaviours.ToArray())
				if (Runs(c) && s_started.Contains(c)) Call(c, "LateUpdate");
			StepCoroutines(true);
			foreach (KeyValuePair<Object, float> d in s_destroyQueue.ToArray())
			{
				if (d.Value > Time.time) continue;
				s_destroyQueue.Remove(d);
				if (d.Key) DestroyNow(d.Key);
			}
			Input.EndFrame();
		}

		static bool Runs(Component c)
		{
			Behaviour b = c as Behaviour;
			return !c.m_destroyed && b != null && b.enabled && c.gameObject.isLive && s_awake.Contains(c);
		}

		internal static void Register(GameObject go) { s_objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in s_objects.ToArray()) if (!go.m_destroyed && go.inScene) yield return go;
		}
		internal static bool IsAwake(Component c) { return s_awake.Contains(c); }

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour) s_behaviours.Add(c);
			if (c.gameObject.isLive) Wake(c);
		}
		static void Wake(Component c)
		{
			if (!(c is MonoBehaviour) || c.m_destroyed || !s_awake.Add(c)) return;
			Call(c, "Awake");
			if (!c.m_destroyed && ((Behaviour)c).enabled && c.gameObject.isLive) Call(c, "OnEnable");
		}
		internal static void Activate(GameObject go)
		{
			if (!go.isLive) return;
			foreach (Component c in go.m_components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				if (!s_awake.Contains(c)) Wake(c);
				else if (((Behaviour)c).enabled) Call(c, "OnEnable");
			}
			foreach (Transform t in go.transform) if (t.gameObject.activeSelf) Activate(t.gameObject);
		}
		internal static void Deactivate(GameObject go)
		{
			foreach (Transform t in go.transform) if (t.gameObject.activeSelf) Deactivate(t.gameObject);
			foreach (Component c in go.m_components.ToArray())
			{
				if (!(c is MonoBehaviour) || !s_awake.Contains(c)) continue;
				s_coroutines.RemoveAll(r => r.m_owner == c);
				if (((Behaviour)c).enabled) Call(c, "OnDisable");
			}
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			string key = type.FullName + "." + name + (withArgument ? "/1" : "/0");
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(ALL | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 || (n == 1 && withArgument)) { found = m; if (n == (withArgument ? 1 : 0)) break; }
				}
			s_methods[key] = found;
			return found;
		}
		internal static void Call(Component c, string method) { Send(c, method, null, false); }
		/// <summary>A script's message; as in Unity, an exception it throws is logged and the frame goes on.</summary>
		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
		internal static bool Send(Component c, string method, object value, bool hasValue)
		{
			MethodInfo m = FindMethod(c.GetType(), method, hasValue);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			object result = Invoke(m, c, args);
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
			return true;
		}
		internal static void Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed) received |= Send(c, method, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver on " + go.name);
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_owner = owner };
			c.m_stack.Push(routine);
			s_coroutines.Add(c);
			Step(c);
			return c;
		}
		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done || !s_coroutines.Contains(c)) continue;
				if (c.m_owner == null) { s_coroutines.Remove(c); continue; }
				if ((c.m_waiting is WaitForEndOfFrame) != endOfFrame) continue;
				if (Ready(c)) Step(c);
			}
		}
		static bool Ready(Coroutine c)
		{
			object w = c.m_waiting;
			if (w is WaitForSeconds) return Time.time >= c.m_resumeAt;
			Coroutine inner = w as Coroutine;
			if (inner != null) return inner.m_done;
			CustomYieldInstruction custom = w as CustomYieldInstruction;
			if (custom != null) return !custom.keepWaiting;
			AsyncOperation op = w as AsyncOperation;
			if (op != null) return op.isDone;
			return true;
		}
		static void Step(Coroutine c)
		{
			while (c.m_stack.Count > 0)
			{
				IEnumerator top = c.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.m_stack.Clear(); break; }
				if (!more) { c.m_stack.Pop(); continue; }
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null && !(y is CustomYieldInstruction)) { c.m_stack.Push(nested); continue; }
				c.m_waiting = y;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null) c.m_resumeAt = Time.time + wait.m_seconds;
				return;
			}
			c.m_done = true;
			s_coroutines.Remove(c);
		}
		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			s_invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_invokes.Exists(i => i.target == target && (method == null || i.method == method));
		}

		// ---- destruction ----
		internal static void DestroyLater(Object obj, float t) { s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				if (go.isLive) Deactivate(go);
				DestroyTree(go);
				if (go.transform.parent != null) go.transform.parent.m_children.Remove(go.transform);
			}
			else if (comp != null && !(comp is Transform))
			{
				if (comp is MonoBehaviour && s_awake.Contains(comp))
				{
					if (comp.gameObject.isLive && ((Behaviour)comp).enabled) Call(comp, "OnDisable");
					Call(comp, "OnDestroy");
				}
				Forget(comp);
				comp.gameObject.m_components.Remove(comp);
			}
			else obj.m_destroyed = true;
		}
		static void DestroyTree(GameObject go)
		{
			foreach (Transform t in go.transform) DestroyTree(t.gameObject);
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour && s_awake.Contains(c)) Call(c, "OnDestroy");
				Forget(c);
			}
			go.m_destroyed = true;
			s_objects.Remove(go);
		}
		static void Forget(Component c)
		{
			c.m_destroyed = true;
			s_behaviours.Remove(c);
			s_awake.Remove(c);
			s_started.Remove(c);
			s_coroutines.RemoveAll(r => r.m_owner == c);
			s_invokes.RemoveAll(i => i.target == c);
		}

		// ---- lookups ----
		internal static T[] Collect<T>(GameObject go, bool children, bool includeInactive, bool parents)
		{
			List<T> list = new List<T>();
			foreach (Component c in Collect(go, typeof(T), children, includeInactive, parents)) list.Add((T)(object)c);
			return list.ToArray();
		}
		internal static Component[] Collect(GameObject go, Type type, bool children, bool includeInactive, bool parents)
		{
			List<Component> list = new List<Component>();
			if (parents)
			{
				for (Transform t = go.transform; t != null; t = t.parent)
					if (includeInactive || t.gameObject.activeInHierarchy) AddOfType(t.gameObject, type, list);
			}
			else if (children) CollectChildren(go, type, includeInactive, list);
			else AddOfType(go, type, list);
			return list.ToArray();
		}
		static void CollectChildren(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			AddOfType(go, type, list);
			foreach (Transform t in go.transform.m_children.ToArray()) CollectChildren(t.gameObject, type, includeInactive, list);
		}
		static void AddOfType(GameObject go, Type type, List<Component> list)
		{
			foreach (Component c in go.m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) list.Add(c);
		}

		// ---- serialized fields: Instantiate's copy and the placeholders' blanks ----
		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(ALL | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
				}
		}

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if (srcGo == null && srcComp != null) srcGo = srcComp.gameObject;
			if (srcGo == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			root.m_placeholder = srcGo.isPlaceholder;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				foreach (FieldInfo f in SerializedFields(from.GetType()))
					f.SetValue(pair.Value, CopyValue(f.GetValue(from), f.FieldType, map, 0));
			}
			if (parent != null) root.transform.SetParent(parent, worldPositionStays);
			else { root.m_inScene = true; Activate(root); }
			return map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_activeSelf = src.m_activeSelf;
			go.layer = src.layer; go.tag = src.tag;
			go.m_autoDepth = src.m_autoDepth;
			go.m_placeholder = src.m_placeholder;
			go.m_lazyGroup = src.m_lazyGroup;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				go.m_components.Add(copy);
				if (copy is MonoBehaviour) s_behaviours.Add(copy);
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)copy).SetEnabledQuietly(b.enabled);
				map[c] = copy;
			}
			foreach (Transform t in src.transform.m_children.ToArray())
			{
				if (t.m_destroyed) continue;
				GameObject child = CloneTree(t.gameObject, map);
				child.transform.AttachForClone(go.transform);
			}
			return go;
		}
		static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			Object uo = value as Object;
			if (uo != null) { Object mapped; return map.TryGetValue(uo, out mapped) ? mapped : uo; }
			Type vt = value.GetType();
			if (vt.IsPrimitive || vt.IsEnum || value is string || vt.IsValueType) return value;
			Array arr = value as Array;
			if (arr != null)
			{
				Array copy = Array.CreateInstance(vt.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), vt.GetElementType(), map, depth), i);
				return copy;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value, copy = (IList)Activator.CreateInstance(vt);
				foreach (object o in src) copy.Add(CopyValue(o, vt.GetGenericArguments()[0], map, depth));
				return copy;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false) && depth < 7 && vt.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(vt);
				foreach (FieldInfo f in SerializedFields(vt)) f.SetValue(copy, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
				return copy;
			}
			return value;
		}

		/// <summary>
		/// As Unity's serializer leaves them: a serialized string is never null, nor an array or list (empty), nor a field
		/// of a [Serializable] class (a new one, filled the same way).
		/// </summary>
		internal static void InitSerializedFields(object target, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				if (f.GetValue(target) != null) continue;
				Type ft = f.FieldType;
				if (ft == typeof(string)) f.SetValue(target, "");
				else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
				else if (!typeof(Object).IsAssignableFrom(ft) && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
				{
					object value = Activator.CreateInstance(ft);
					InitSerializedFields(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}

		// the window a part sits in: the placeholder prefab's copy that holds it
		static GameObject Window(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject.m_placeholder) return t.gameObject;
			return go;
		}
		internal static bool IsVrWrap(Component c) { return c.GetType().Name.EndsWith("WrapContent", StringComparison.Ordinal) && c.GetType().Assembly != typeof(Engine).Assembly; }
		static bool IsObjectType(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		/// <summary>Gives a placeholder's null serialized object fields blank objects, before Awake.</summary>
		internal static void FillSerializedFields(Component c)
		{
			GameObject go = c.gameObject;
			if (go.m_autoDepth >= PLACEHOLDER_MAX_DEPTH) return;
			bool standIn = c.GetType().Assembly == typeof(Engine).Assembly;
			// A VR list's wrap content sits in its scroll view: the object above it is the view's panel, and the view moves
			// top down, as the list lays its rows.
			if (IsVrWrap(c) && go.transform.parent != null) go.transform.parent.gameObject.GetComponent<UIPanel>();
			if (c is UIScrollView)
				foreach (Transform t in go.transform.m_children)
					if (Array.Exists(t.gameObject.m_components.ToArray(), IsVrWrap)) ((UIScrollView)c).movement = UIScrollView.Movement.Vertical;
			// A numbered part of a prefab ("ShortcutItem3") knows its number: its serialized int id or index field holds it.
			int digits = 0;
			while (digits < go.name.Length && char.IsDigit(go.name[go.name.Length - 1 - digits])) digits++;
			// A prefab holds one of each control (a part whose type is named ...Control and names other controls) that its
			// parts name: the controls this component names are made first, so that their references find them when filled.
			if (!standIn)
				foreach (FieldInfo f in SerializedFields(c.GetType()))
					if (f.GetValue(c) == null && IsSharedControl(f.FieldType) && !IsPrefabName(f.Name) && !IsOtherWindow(c, f) && !IsTwin(c, f.FieldType)
						&& FindPart(go, f.FieldType) == null)
						PrefabRoot(go).m_plannedParts[f.FieldType] = BlankChild(BlankChild(go, f.Name), f.FieldType.Name);
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				if (digits > 0 && digits < go.name.Length && f.FieldType == typeof(int)
					&& (f.Name == "m_id" || f.Name == "m_index" || f.Name.EndsWith("Index", StringComparison.Ordinal)))
					f.SetValue(c, int.Parse(go.name.Substring(go.name.Length - digits)));
				// The stand-in's own parts get only the parts they name as serialized (a slider its bar widgets).
				if (standIn && !(f.IsDefined(typeof(SerializeField), true) && typeof(Component).IsAssignableFrom(f.FieldType))) continue;
				Type ft = f.FieldType;
				object value = f.GetValue(c);
				if (IsOtherWindow(c, f)) continue;
				if (ft.IsArray)
				{
					Type et = ft.GetElementType();
					Array arr = (Array)value;
					if (arr == null || arr.Length == 0) arr = Array.CreateInstance(et, PLACEHOLDER_ARRAY_LENGTH);
					for (int i = 0; i < arr.Length; i++)
						if (arr.GetValue(i) == null) arr.SetValue(BlankElement(go, f.Name, i, et), i);
					f.SetValue(c, arr);
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				{
					IList list = (IList)value ?? (IList)Activator.CreateInstance(ft);
					Type et = ft.GetGenericArguments()[0];
					for (int i = list.Count; i < PLACEHOLDER_ARRAY_LENGTH; i++) list.Add(BlankElement(go, f.Name, i, et));
					f.SetValue(c, list);
				}
				else if (value == null && ft.Name.EndsWith("WrapContent", StringComparison.Ordinal) && GridOf(c) != null)
				{
					// A list's prefab puts its wrap content on its grid (the m_grid object that holds the items).
					GameObject grid = GridOf(c);
					f.SetValue(c, grid.GetComponent(ft) ?? grid.AddComponent(ft));
				}
				else if (value == null)
				{
					f.SetValue(c, BlankValue(go, f.Name, ft, !IsTwin(c, ft)));
					GameObject part = f.GetValue(c) as GameObject;
					if (part != null && part.transform.parent == go.transform) part.m_lazyGroup = c.GetType();
				}
			}
			if (!standIn) FillListItems(c);
			// An input shows what is typed in the label its owner keeps beside it (m_inputName, m_labelName), as the prefab wires it.
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				UIInput input = f.Name.StartsWith("m_input", StringComparison.Ordinal) ? f.GetValue(c) as UIInput : null;
				FieldInfo lf = input == null || input.label != null ? null : c.GetType().GetField("m_label" + f.Name.Substring(7), ALL);
				if (lf != null && lf.FieldType == typeof(UILabel)) input.label = (UILabel)lf.GetValue(c);
			}
			if (!standIn) JoinListParts(c);
			// A tween part whose end its script handles (m_panelPositionTween: OnPanelMoveEnd) waits for the script to start
			// it, then calls the handler; what that takes away (m_target) is the prefab's root, as the prefab wires them.
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				UITweener tween = f.GetValue(c) as UITweener;
				int n = 3;
				while (n < f.Name.Length && char.IsLower(f.Name[n])) n++;
				string word = f.Name.Length > 2 && f.Name.StartsWith("m_", StringComparison.Ordinal) ? "On" + char.ToUpper(f.Name[2]) + f.Name.Substring(3, n - 3) : null;
				MethodInfo end = tween == null || word == null ? null : Array.Find(c.GetType().GetMethods(),
					m => m.Name.StartsWith(word, StringComparison.Ordinal) && m.Name.EndsWith("End", StringComparison.Ordinal) && m.GetParameters().Length == 0);
				if (end == null || !tween.gameObject.isPlaceholder) continue;
				tween.enabled = false;
				tween.onFinished.Add(new EventDelegate(c as MonoBehaviour, end.Name));
				FieldInfo target = c.GetType().GetField("m_target", ALL);
				if (target != null && target.FieldType == typeof(GameObject)) target.SetValue(c, PrefabRoot(go));
			}
		}

		/// <summary>NGUI's list parts sit together as a prefab has them: the centre-on-child on the wrap content's object, inside the scroll view.</summary>
		static void JoinListParts(Component c)
		{
			UIWrapContent wrap = null;
			UIScrollView view = null;
			FieldInfo center = null;
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				if (f.FieldType == typeof(UIWrapContent)) wrap = (UIWrapContent)f.GetValue(c);
				else if (f.FieldType == typeof(UIScrollView)) view = (UIScrollView)f.GetValue(c);
				else if (f.FieldType == typeof(UICenterOnChild)) center = f;
			}
			if (wrap == null || !wrap.gameObject.isPlaceholder) return;
			if (center != null && center.GetValue(c) != null && ((Component)center.GetValue(c)).gameObject != wrap.gameObject)
			{
				Object.Destroy(((Component)center.GetValue(c)).gameObject);
				center.SetValue(c, wrap.gameObject.GetComponent<UICenterOnChild>());
			}
			bool inside = false;
			for (Transform t = wrap.transform; view != null && t != null; t = t.parent) inside |= t == view.transform;
			if (view != null && !inside) wrap.transform.parent.SetParent(view.transform, false);
		}

		/// <summary>
		/// A part that fills a fixed array of its items from its list's children (a private Item[8] and a grid) finds them
		/// there: the grid (or table) of a placeholder gets that many numbered items ("Item0"...), holding the item's component.
		/// </summary>
		static void FillListItems(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				Array items = f.GetValue(c) as Array;
				Type et = f.FieldType.GetElementType();
				if (items == null || items.Length == 0 || f.IsDefined(typeof(SerializeField), true) || !typeof(Component).IsAssignableFrom(et)) continue;
				foreach (FieldInfo lf in SerializedFields(c.GetType()))
				{
					Component list = lf.GetValue(c) as Component;
					if (list == null || !(list is UIWidgetContainer) || list.transform.childCount > 0) continue;
					for (int i = 0; i < items.Length; i++) BlankChild(list.gameObject, et.Name + i).GetComponent(et);
					break;
				}
			}
		}
		static GameObject GridOf(Component c)
		{
			FieldInfo grid = c.GetType().GetField("m_grid", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (grid == null || grid.FieldType != typeof(GameObject)) return null;
			if (grid.GetValue(c) == null) grid.SetValue(c, BlankValue(c.gameObject, "m_grid", typeof(GameObject)));
			return (GameObject)grid.GetValue(c);
		}
		static GameObject PrefabRoot(GameObject go)
		{
			GameObject root = go;
			for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject.m_placeholder) root = t.gameObject;
			if (root.m_plannedParts == null) root.m_plannedParts = new Dictionary<Type, GameObject>();
			return root;
		}
		/// <summary>
		/// A part that names two windows (fields of two ...WindowControl types, as one made for both an equip and a dress-up
		/// window) belongs to the one it sits in: the other stays empty.
		/// </summary>
		static bool IsOtherWindow(Component c, FieldInfo f)
		{
			if (!IsControl(f.FieldType) || !f.FieldType.Name.EndsWith("WindowControl", StringComparison.Ordinal)) return false;
			bool two = false;
			foreach (FieldInfo o in SerializedFields(c.GetType()))
				two |= o.FieldType != f.FieldType && IsControl(o.FieldType) && o.FieldType.Name.EndsWith("WindowControl", StringComparison.Ordinal);
			if (!two) return false;
			for (Transform t = c.transform; t != null; t = t.parent)
				foreach (Component existing in t.gameObject.m_components)
					if (f.FieldType.IsInstanceOfType(existing)) return false;
			return true;
		}
		/// <summary>The component names two parts of that type (a landscape and a portrait one): each is a part of its own.</summary>
		static bool IsTwin(Component c, Type type)
		{
			int n = 0;
			foreach (FieldInfo f in SerializedFields(c.GetType())) if (f.FieldType == type) n++;
			return n > 1;
		}
		static bool IsControl(Type t)
		{
			return typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && t.Name.EndsWith("Control", StringComparison.Ordinal);
		}
		/// <summary>A control that names other controls (a window's part that reports to its siblings), not a leaf part of its own.</summary>
		static bool IsSharedControl(Type t)
		{
			if (!IsControl(t)) return false;
			foreach (FieldInfo f in SerializedFields(t)) if (IsControl(f.FieldType)) return true;
			return false;
		}
		/// <summary>The part of that type that the owner's prefab holds: one above the owner, or (shared) a control anywhere in it or made to be filled.</summary>
		static Component FindPart(GameObject owner, Type type, bool shared = true)
		{
			for (Transform t = owner.transform; t != null; t = t.parent)
				foreach (Component existing in t.gameObject.m_components)
					if (type.IsInstanceOfType(existing) && !existing.m_destroyed) return existing;
			if (!shared || !IsSharedControl(type)) return null;
			GameObject root = PrefabRoot(owner);
			Component found = FindIn(root.transform, type);
			GameObject planned;
			if (found == null && root.m_plannedParts.TryGetValue(type, out planned) && !planned.m_destroyed) found = planned.GetComponent(type);
			return found;
		}
		static Component FindIn(Transform t, Type type)
		{
			foreach (Component c in t.gameObject.m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			foreach (Transform child in t.m_children)
			{
				Component found = FindIn(child, type);
				if (found != null) return found;
			}
			return null;
		}
		/// <summary>What a field of a placeholder holds when the asset would give it: objects and assets blank, data default.</summary>
		static object BlankValue(GameObject owner, string name, Type type, bool shared = false)
		{
			if (IsObjectType(type)) return Blank(owner, name, type, false, shared);
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
				Object asset = (Object)Activator.CreateInstance(type);
				asset.name = name;
				return asset;
			}
			if (type.IsValueType) return Activator.CreateInstance(type);
			if (type == typeof(string)) return "";
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object value = Activator.CreateInstance(type);
				InitSerializedFields(value, 1);
				return value;
			}
			return null;
		}
		/// <summary>
		/// An array's element: under a child named after the field, a holder per index ("field0"...), which is the
		/// element for GameObjects and holds the element's object for components, as a prefab groups its items.
		/// </summary>
		static object BlankElement(GameObject owner, string field, int index, Type type)
		{
			if (!IsObjectType(type))
			{
				object value = BlankValue(owner, field + index, type);
				// A [Serializable] item's own parts (a button, its label) sit under its holder, as a component's do.
				if (value != null && !type.IsValueType)
					foreach (FieldInfo f in SerializedFields(type))
						if (IsObjectType(f.FieldType) && f.GetValue(value) == null)
							f.SetValue(value, Blank(Holder(owner, field, index), f.Name, f.FieldType, true));
				return value;
			}
			if (IsPrefabName(field)) return Blank(owner, field + index, type, true);
			GameObject holder = Holder(owner, field, index);
			if (type == typeof(GameObject)) return holder;
			object element = Blank(holder, type.Name, type, true);
			// An item of a prefab's list knows its place there: its serialized int (or enum) "...Index" or m_index field holds it.
			if (element != null)
				foreach (FieldInfo f in SerializedFields(type))
					if ((f.FieldType == typeof(int) || f.FieldType.IsEnum) && (f.Name == "m_index" || f.Name.EndsWith("Index", StringComparison.Ordinal))
						&& Convert.ToInt32(f.GetValue(element)) == 0)
						f.SetValue(element, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, index) : index);
			return element;
		}
		/// <summary>
		/// Items that a placeholder's prefab tells apart by a serialized enum "...Id" field (a menu's buttons, each with
		/// its id): asked for them, the placeholder holds one per value of that enum but the first (0: none), each in a
		/// holder named after the value.
		/// </summary>
		internal static T[] TaggedItems<T>(GameObject go)
		{
			List<T> list = new List<T>();
			foreach (FieldInfo f in SerializedFields(typeof(T)))
				if (f.FieldType.IsEnum && f.Name.EndsWith("Id", StringComparison.Ordinal) && typeof(Component).IsAssignableFrom(typeof(T)))
					foreach (object v in Enum.GetValues(f.FieldType))
						if (Convert.ToInt32(v) != 0)
						{
							GameObject holder = BlankChild(go, v.ToString()), itemObj = BlankChild(holder, typeof(T).Name);
							holder.m_autoDepth = itemObj.m_autoDepth = go.m_autoDepth;	// the prefab's own parts: filled as go is
							Component item = itemObj.GetComponent(typeof(T));
							f.SetValue(item, v);
							list.Add((T)(object)item);
						}
			return list.ToArray();
		}
		/// <summary>A single GameObject part that the code looks above (its parent) gets its group, named as it is.</summary>
		internal static void GroupPart(Transform part)
		{
			part.gameObject.m_lazyGroup = null;
			GameObject owner = part.parent.gameObject;
			GameObject group = BlankChild(owner, part.name);
			group.m_autoDepth = part.gameObject.m_autoDepth;
			part.SetParent(group.transform, false);
		}
		static GameObject Holder(GameObject owner, string field, int index)
		{
			Transform group = owner.transform.FindExisting(field);
			GameObject container = group != null ? group.gameObject : BlankChild(owner, field);
			Transform holder = container.transform.FindExisting(field + index);
			return holder != null ? holder.gameObject : BlankChild(container, field + index);
		}
		static bool IsPrefabName(string name)
		{
			return name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("preafab", StringComparison.OrdinalIgnoreCase) >= 0;
		}
		internal static GameObject BlankChild(GameObject owner, string name)
		{
			GameObject blank = new GameObject(name, false);
			blank.m_autoDepth = owner.m_autoDepth + 1;
			blank.transform.SetParent(owner.transform, false);
			return blank;
		}
		/// <summary>
		/// A part that looks for another of its owner's parts above it (it keeps a private reference of that part's type,
		/// as a wrap content does its scroll view) sits inside that part, when the owner has it already.
		/// </summary>
		static GameObject InsidePart(GameObject owner, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type)) return null;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				if (f.IsDefined(typeof(SerializeField), true) || !typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(Transform)) continue;
				foreach (Component part in owner.GetComponentsInChildren<Component>(true))
					if (f.FieldType.IsInstanceOfType(part) && part.gameObject != owner && !part.m_destroyed) return part.gameObject;
			}
			return null;
		}

		static object Blank(GameObject owner, string name, Type type, bool element = false, bool shared = false)
		{
			// A single reference to a component that the prefab holds (the one that owns this part, or a control elsewhere
			// in it) points at it, not at a new one.
			if (!element && type != typeof(GameObject) && type != typeof(Transform))
			{
				Component part = IsPrefabName(name) && IsControl(type) ? null : FindPart(owner, type, shared);
				if (part != null) return part;
			}
			// A part's "owner" object is the one above it whose script it reports to, as the prefab links it (with none above,
			// the window it sits in); the object that a return button destroys is that window.
			if (type == typeof(GameObject) && !element && name.IndexOf("owner", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				for (Transform t = owner.transform.parent; t != null; t = t.parent)
					foreach (Component existing in t.gameObject.m_components)
						if (existing is MonoBehaviour && existing.GetType().Assembly != typeof(Engine).Assembly && !existing.m_destroyed) return t.gameObject;
				return Window(owner);
			}
			if (type == typeof(GameObject) && !element && name.IndexOf("destroy", StringComparison.OrdinalIgnoreCase) >= 0) return Window(owner);
			// An abstract part (a tweener) is one of its kinds, the first by name: the prefab had one of them there.
			if (type.IsAbstract && typeof(Component).IsAssignableFrom(type))
			{
				Type[] kinds = Array.FindAll(type.Assembly.GetTypes(), k => type.IsAssignableFrom(k) && !k.IsAbstract && k.IsPublic);
				Array.Sort(kinds, (a, b) => string.CompareOrdinal(a.Name, b.Name));
				if (kinds.Length > 0) type = kinds[0];
			}
			if (type.IsAbstract || type.IsInterface) return null;
			if (IsPrefabName(name))
			{
				GameObject asset = Resources.Placeholder(name);
				// The stat screen's power-up effect models hold the points that their code finds by name.
				if (name.StartsWith("m_prefabEffectPowerup", StringComparison.Ordinal)) { BlankChild(asset, "chr_target"); BlankChild(asset, "target_0"); }
				return type == typeof(GameObject) ? (object)asset : asset.GetComponent(type);
			}
			// A part that the prefab has under the field's name already (made before its owner's script) is the one it holds.
			Transform made = owner.transform.FindExisting(type == typeof(GameObject) ? name : name + "/" + type.Name);
			if (made != null && !element) return type == typeof(GameObject) ? (object)made.gameObject : made.gameObject.GetComponent(type);
			GameObject blank = BlankChild(InsidePart(owner, type) ?? owner, name);
			// A single part sits in a group of its own (a prefab's parts seldom hang right under their owner's object); a
			// GameObject part's group is made when its script's code first looks above it (GroupPart).
			if (type == typeof(GameObject)) return blank;
			if (!element) blank = BlankChild(blank, type.Name);
			Component component = blank.GetComponent(type);
			// A quest row's matching count and badge sit on its matching button, which the row shows and hides as one (made
			// beside it, so that the badge's own sprites are its own).
			Transform button = name.StartsWith("m_matching", StringComparison.Ordinal) ? owner.transform.FindExisting("m_matchingSprite/UISprite") : null;
			if (button != null && button != blank.transform && !element) blank.transform.parent.SetParent(button, false);
			return component;
		}
	}
}
