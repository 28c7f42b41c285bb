// Stand-in for the Unity player: it loads the first scene (the UI root with its camera, the main camera and the
// GameLoop object), runs frames and takes the player's commands from a file or standard input. `screen` prints
// the UI as text: this print is the renderer's stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			TextReader input = Console.In;
			UnityEngine.Debug.output = Console.Error;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length) Application.persistentDataPath = Path.GetFullPath(args[++i]);
				else if (args[i] == "--log" && i + 1 < args.Length)
				{
					string log = Path.GetFullPath(args[++i]);
					Directory.CreateDirectory(Path.GetDirectoryName(log));
					UnityEngine.Debug.output = new StreamWriter(log) { AutoFlush = true };
				}
				else if (args[i] == "--resources" && i + 1 < args.Length) UnityEngine.Resources.root = Path.GetFullPath(args[++i]);
				else input = new StreamReader(args[i]);
			}
			Session session = new Session(Console.Out);
			session.LoadFirstScene();
			string line;
			while (!session.Ended && (line = input.ReadLine()) != null)
				session.Run(line);
			return 0;
		}
	}

	/// <summary>The running player: its scene, its commands and its screen print.</summary>
	public class Session
	{
		public const int MAX_FRAMES_A_COMMAND = 100000;
		readonly TextWriter m_out;
		public bool Ended { get; private set; }

		public Session(TextWriter output) { m_out = output; }

		/// <summary>
		/// The first scene: "UI Root" with UIRoot, its camera (UICamera) and the resolution settings that the WL
		/// helpers look for by name, the main camera, "UI Root 3D" with the "NGUI3D Camera" (the 3D UI in the world:
		/// effects, billboards), and "GameLoop".
		/// </summary>
		public void LoadFirstScene()
		{
			GameObject root = new GameObject("UI Root");
			root.layer = LayerMask.NameToLayer("UI");
			root.AddComponent<UIRoot>();
			root.AddComponent<UIPanel>();
			GameObject uiCamera = new GameObject("Camera");
			uiCamera.transform.SetParent(root.transform, false);
			uiCamera.layer = root.layer;
			Camera cam = uiCamera.AddComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 1f;
			cam.cullingMask = 1 << root.layer;
			cam.clearFlags = CameraClearFlags.Depth;
			uiCamera.AddComponent<UICamera>();
			GameObject settings = new GameObject("WLResolutionSettings");
			settings.transform.SetParent(root.transform, false);
			settings.AddComponent<WLResolutionSettings>();
			GameObject main = new GameObject("Main Camera");
			main.tag = "MainCamera";
			main.AddComponent<Camera>().cullingMask = ~(1 << root.layer);
			GameObject ngui3D = new GameObject("NGUI3D Camera");
			ngui3D.transform.SetParent(new GameObject("UI Root 3D").transform, false);
			ngui3D.AddComponent<Camera>();
			new GameObject("GameLoop").AddComponent<GameLoop>();
		}

		public void Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return;
			int exceptions = UnityEngine.Debug.exceptionCount;
			string[] parts = line.Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			try
			{
				switch (parts[0])
				{
					case "frames": Frames(int.Parse(arg)); break;
					case "tap": Tap(arg); break;
					case "text": Text(arg); break;
					case "key": Key(arg); break;
					case "touch": Touch(arg); break;
					case "drag": Drag(arg); break;
					case "size": Size(arg); break;
					case "screen": m_out.Write(PrintScreen()); break;
					case "quit": Ended = true; break;
					default: m_out.WriteLine("unknown command: " + parts[0]); break;
				}
			}
			catch (Exception e) when (!(e is OutOfMemoryException))
			{
				m_out.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
				UnityEngine.Debug.LogException(e);
			}
			if (UnityEngine.Debug.exceptionCount > exceptions)
				m_out.WriteLine("scripts threw " + (UnityEngine.Debug.exceptionCount - exceptions) + " exception(s) (see the log)");
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n && i < MAX_FRAMES_A_COMMAND && !Ended; i++)
			{
				// A frame lasts its 1/30 s of real time, as on a device: the server's replies come in real time.
				long started = System.Diagnostics.Stopwatch.GetTimestamp();
				Engine.RunFrame();
				TimeSpan left = TimeSpan.FromSeconds(Time.STEP) - System.Diagnostics.Stopwatch.GetElapsedTime(started);
				if (left > TimeSpan.Zero) System.Threading.Thread.Sleep(left);
				if (Application.quitRequested)
				{
					Ended = true;
					m_out.WriteLine("the game quit");
				}
			}
		}

		void Tap(string path)
		{
			GameObject go = Find(path);
			if (go == null && InvokeHandler(path)) return;
			if (go == null) { m_out.WriteLine("no object at " + path); return; }
			Vector3 pos = ScreenPosition(go);
			if (!UICamera.Tap(go, pos)) m_out.WriteLine("nothing took the tap on " + path);
		}

		void Text(string arg)
		{
			// the path ends at the first space before which the text names an object ("UI Root" has a space)
			int space = arg.IndexOf(' ');
			while (space >= 0 && !arg.StartsWith("GUI ") && Find(arg.Substring(0, space)) == null) space = arg.IndexOf(' ', space + 1);
			string path = space < 0 ? arg : arg.Substring(0, space), value = space < 0 ? "" : arg.Substring(space + 1);
			if (path == "GUI") { GUI.Type(value); return; }
			GameObject go = Find(path);
			UIInput input = go == null ? null : go.GetComponentInChildren<UIInput>();
			if (input == null) { m_out.WriteLine("no input at " + path); return; }
			input.Type(value);
		}

		void Key(string name)
		{
			KeyCode key;
			if (!Enum.TryParse(name, true, out key)) { m_out.WriteLine("unknown key: " + name); return; }
			Input.PressKey(key);
			Frames(1);
		}

		// a finger on the screen at pixel X Y (from the top left) for a frame, lifted the next: the mouse's first button there
		void Touch(string arg)
		{
			string[] xy = arg.Split(' ');
			Input.mousePosition = new Vector3(float.Parse(xy[0]), Screen.height - float.Parse(xy[1]), 0f);
			Input.PressKey(KeyCode.Mouse0);
			Frames(2);
		}

		// a finger put on the object at PATH and moved DX DY pixels (y down, as `touch` counts) in ten steps, a frame each
		void Drag(string arg)
		{
			string[] parts = arg.Split(' ');
			if (parts.Length < 3) { m_out.WriteLine("drag PATH DX DY"); return; }
			string path = string.Join(" ", parts, 0, parts.Length - 2);
			GameObject go = Find(path);
			if (go == null) { m_out.WriteLine("no object at " + path); return; }
			Vector2 delta = new Vector2(float.Parse(parts[parts.Length - 2], CultureInfo.InvariantCulture), -float.Parse(parts[parts.Length - 1], CultureInfo.InvariantCulture));
			if (!UICamera.Drag(go, ScreenPosition(go), delta, 10, () => Frames(1))) m_out.WriteLine("nothing took the drag on " + path);
		}

		void Size(string arg)
		{
			string[] wh = arg.Split(' ');
			Screen.width = int.Parse(wh[0]);
			Screen.height = int.Parse(wh[1]);
			bool portrait = Screen.height > Screen.width;
			Screen.orientation = portrait ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
			Input.deviceOrientation = portrait ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft;
		}

		/// <summary>
		/// A button that the prefab (not written) wires to a handler: "PATH/Handler" calls the public method (no
		/// parameter, or the button's GameObject or one of its components) of a script at PATH or the nearest above it,
		/// as NGUI's button would; `screen` lists the Tap* and OnClick* ones in angle brackets.
		/// </summary>
		bool InvokeHandler(string path)
		{
			int slash = path.LastIndexOf('/');
			GameObject go = slash < 0 ? null : Find(path.Substring(0, slash));
			string handler = path.Substring(slash + 1);
			if (go == null) return slash > 0 && InvokeScriptHandler(path.Substring(0, slash), handler);
			for (Transform t = go.transform; t != null; t = t.parent)
				foreach (Component c in t.GetComponents<Component>())
					foreach (System.Reflection.MethodInfo m in Handlers(c, false))
						if (m.Name == handler)
						{
							m.Invoke(c, Args(m, go));
							return true;
						}
			return false;
		}

		// a handler's argument: none, the button's GameObject or its component of the type the handler takes
		static object[] Args(System.Reflection.MethodInfo m, GameObject go)
		{
			System.Reflection.ParameterInfo[] ps = m.GetParameters();
			return ps.Length == 0 ? null : new object[] { ps[0].ParameterType == typeof(GameObject) ? go : (object)go.GetComponent(ps[0].ParameterType) };
		}
		/// <summary>
		/// "PATH/Script/Handler": the unwritten prefab at PATH holds the game's script of that type: a placeholder gets
		/// it (as the code's own GetComponent gives it) and its handler is called.
		/// </summary>
		static bool InvokeScriptHandler(string path, string handler)
		{
			int slash = path.LastIndexOf('/');
			GameObject go = slash < 0 ? null : Find(path.Substring(0, slash));
			Type type = null;
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				type = type ?? a.GetType(path.Substring(slash + 1));
			if (go == null || type == null || !typeof(MonoBehaviour).IsAssignableFrom(type)) return false;
			Component c = go.GetComponent(type);
			foreach (System.Reflection.MethodInfo m in c == null ? new System.Reflection.MethodInfo[0] : Handlers(c, false))
				if (m.Name == handler) { m.Invoke(c, Args(m, go)); return true; }
			return false;
		}
		static IEnumerable<System.Reflection.MethodInfo> Handlers(Component c, bool named = true)
		{
			if (!(c is MonoBehaviour) || c.GetType().Assembly == typeof(Component).Assembly) yield break;
			foreach (System.Reflection.MethodInfo m in c.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
				if ((!named || m.Name.StartsWith("Tap") || (m.Name.StartsWith("OnClick") && m.Name != "OnClick")) && m.ReturnType == typeof(void)
					&& m.DeclaringType.Assembly != typeof(Component).Assembly
					&& (m.GetParameters().Length == 0 || (m.GetParameters().Length == 1 && (m.GetParameters()[0].ParameterType == typeof(GameObject) || typeof(Component).IsAssignableFrom(m.GetParameters()[0].ParameterType)))))
					yield return m;
		}

		/// <summary>
		/// The object at a path of names from the scene's roots, as `screen` prints them; "Name[2]" is the third
		/// child of that name.
		/// </summary>
		public static GameObject Find(string path)
		{
			Transform cur = null;
			foreach (string raw in path.Split('/'))
			{
				string name = raw; int index = 0;
				int bracket = raw.LastIndexOf('[');
				if (bracket > 0 && raw.EndsWith("]") && int.TryParse(raw.Substring(bracket + 1, raw.Length - bracket - 2), out index))
					name = raw.Substring(0, bracket);
				IEnumerable<Transform> candidates = cur == null ? Roots() : Children(cur);
				Transform next = null;
				foreach (Transform t in candidates)
					if (t.name == name && t.gameObject.activeInHierarchy && index-- == 0) { next = t; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur == null ? null : cur.gameObject;
		}
		static IEnumerable<Transform> Roots()
		{
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
				if (go.transform.parent == null) yield return go.transform;
		}
		static IEnumerable<Transform> Children(Transform t) { foreach (Transform c in t) yield return c; }

		static Vector3 ScreenPosition(GameObject go)
		{
			UIWidget w = go.Existing<UIWidget>();
			Vector3 world = go.transform.position;
			if (w != null)
			{
				Vector3[] c = w.worldCorners;
				world = (c[0] + c[2]) * 0.5f;
			}
			Camera cam = NGUITools.FindCameraForLayer(go.layer);
			return cam != null ? cam.WorldToScreenPoint(world) : world;
		}

		/// <summary>
		/// Every active object under "UI Root", indented, with what it shows; then each other root that holds NGUI
		/// widgets (a screen made of prefabs that bring their own UI root and camera), and "UI Root 3D" when it holds more
		/// than its camera (the 3D UI in the world).
		/// </summary>
		public static string PrintScreen()
		{
			StringBuilder sb = new StringBuilder();
			GameObject root = GameObject.Find("UI Root");
			if (root != null) Print(root.transform, 0, sb);
			foreach (Transform t in Roots())
				if (t.gameObject != root && (t.GetComponentsInChildren<UIWidget>().Length > 0 || (t.name == "UI Root 3D" && t.childCount > 1))) Print(t, 0, sb);
			return sb.ToString();
		}
		static void Print(Transform t, int depth, StringBuilder sb)
		{
			if (!t.gameObject.activeSelf) return;
			sb.Append(' ', depth * 2).Append(t.name).Append(Shows(t));
			sb.Append('\n');
			List<Transform> children = new List<Transform>(Children(t));
			for (int i = 0; i < children.Count; i++)
			{
				// A run of siblings numbered from one name that show no text (a placeholder's array) prints as one line.
				int end = i;
				while (IsBlankLeaf(children[i]) && end + 1 < children.Count && IsBlankLeaf(children[end + 1])
					&& BaseName(children[end + 1].name) == BaseName(children[i].name) && BaseName(children[i].name) != children[i].name) end++;
				if (end - i >= 2)
				{
					sb.Append(' ', (depth + 1) * 2).Append(children[i].name).Append(" ... ").Append(children[end].name)
						.Append(" (").Append(end - i + 1).Append(" blank)\n");
					i = end;
					continue;
				}
				Print(children[i], depth + 1, sb);
			}
		}
		static string BaseName(string name) { return name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9'); }
		static bool IsBlankLeaf(Transform t)
		{
			if (!t.gameObject.activeSelf || Shows(t, false).Length > 0) return false;
			foreach (Transform c in t) if (c.gameObject.activeSelf && !IsBlankLeaf(c)) return false;
			return true;
		}
		/// <summary>What the object shows: its label's text, sprite, input value, toggle, button and bar state.</summary>
		static string Shows(Transform t, bool handlers = true)
		{
			StringBuilder sb = new StringBuilder();
			UILabel label = t.Existing<UILabel>();
			if (label != null && label.enabled && label.text.Length > 0) sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
			UISprite sprite = t.Existing<UISprite>();
			if (sprite != null && sprite.enabled && sprite.spriteName.Length > 0) sb.Append(" [").Append(sprite.spriteName).Append(']');
			if (sprite != null && sprite.enabled && sprite.width != 100) sb.Append(" w=").Append(sprite.width);
			UITexture texture = t.Existing<UITexture>();
			if (texture != null && texture.enabled && texture.mainTexture != null) sb.Append(" texture ").Append(texture.mainTexture.width).Append('x').Append(texture.mainTexture.height);
			UIInput input = t.Existing<UIInput>();
			if (input != null) sb.Append(" input=\"").Append(input.value).Append('"');
			UIToggle toggle = t.Existing<UIToggle>();
			if (toggle != null) sb.Append(toggle.value ? " (on)" : " (off)");
			UIButtonColor button = t.Existing<UIButtonColor>();
			if (button != null && !button.isEnabled) sb.Append(" (disabled)");
			UIProgressBar bar = t.Existing<UIProgressBar>();
			if (bar != null) sb.Append(" value=").Append(bar.value.ToString("0.##", CultureInfo.InvariantCulture));
			if (handlers)
				foreach (Component c in t.gameObject.m_components)
					foreach (System.Reflection.MethodInfo m in Handlers(c)) sb.Append(" <").Append(m.Name).Append('>');
			return sb.ToString();
		}
	}
}
