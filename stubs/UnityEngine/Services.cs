// Stand-in for the Unity engine: time, screen, input, application, player prefs, log, resources, attributes and
// yield instructions. The player (stubs/Player) sets the screen and feeds the input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's engine services for a run with no screen: time moves by a fixed step, input
	/// comes only from keys the player presses, and nothing is drawn.
	/// </summary>
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
	}

	public static class Time
	{
		public const float STEP = 1f / 30f;
		public static float time { get; private set; }
		/// <summary>
		/// Unlike Unity, which uses each frame's real duration, every frame here lasts STEP (1/30
		/// s) scaled by timeScale, and the first frame (frameCount 0) gives 0.
		/// </summary>
		public static float deltaTime { get { return frameCount == 0 ? 0f : STEP * timeScale; } }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get { return STEP; } }
		/// <summary>
		/// Unlike Unity's wall clock, this is the sum of fixed steps.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		internal static void Advance()
		{
			frameCount++;
			time += STEP * timeScale;
			unscaledTime += STEP;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 160f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Keys (the mouse buttons among them) as the player's commands give them, held for one frame; no touch, button or axis comes in.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		static readonly List<Touch> s_touches = new List<Touch>();

		public static Vector3 mousePosition { get; set; }
		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;
		public static Touch[] touches { get { return s_touches.ToArray(); } }
		public static int touchCount { get { return s_touches.Count; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
		/// <summary>
		/// True only on the frame the key is pressed, unlike Unity, where GetKey stays true while
		/// the key is held; no key is held across frames here.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		/// <summary>
		/// A key reads as released on the frame after its press, because EndFrame moves every
		/// pressed key into s_up.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		/// <summary>The input manager's buttons: Fire1 is the left mouse button or the pad's first button.</summary>
		public static bool GetButtonDown(string name) { return name == "Fire1" && (GetKeyDown(KeyCode.Mouse0) || GetKeyDown(KeyCode.JoystickButton0)); }
		/// <summary>
		/// No axis and no touch is ever added here, so every axis reads 0 and touchCount stays 0.
		/// </summary>
		public static float GetAxis(string name) { float v; return s_axes.TryGetValue(name, out v) ? v : 0f; }

		/// <summary>The player's hook: a key pressed for one frame.</summary>
		public static void PressKey(KeyCode key) { s_down.Add(key); }
		internal static void EndFrame()
		{
			s_up.Clear();
			foreach (KeyCode k in s_down) s_up.Add(k);
			s_down.Clear();
		}
	}

	/// <summary>The on-screen keyboard; a desktop build has none, so one that is opened is done at once.</summary>
	public class TouchScreenKeyboard
	{
		public static bool visible { get { return false; } }
		public static Rect area { get { return new Rect(0, 0, 0, 0); } }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			return new TouchScreenKeyboard { text = text };
		}
		public string text { get; set; }
		public bool done { get { return true; } }
		public bool wasCanceled { get { return false; } }
		public bool active { get; set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Settable here, unlike Unity, where it is read-only; it defaults to a folder in the
		/// system's temporary directory.
		/// </summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data");
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static bool quitRequested { get; private set; }
		/// <summary>
		/// Only raises quitRequested, unlike Unity, where Quit ends the player.
		/// </summary>
		public static void Quit() { quitRequested = true; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values != null) return s_values;
				s_values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) s_values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return s_values;
			}
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		/// <summary>
		/// Every change is written to disk at once, unlike Unity, which writes on Save or on quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { string s; int v; return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string s; return Values.TryGetValue(key, out s) ? s : defaultValue; }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Debug
	{
		/// <summary>Where the log goes; the player sends it to standard error.</summary>
		public static TextWriter output = TextWriter.Null;
		public static void Log(object message) { output.WriteLine(message); }
		public static void LogError(object message) { output.WriteLine("error: " + message); }
		public static void LogException(Exception e) { output.WriteLine("exception: " + e); exceptionCount++; }
		/// <summary>How many exceptions the scripts have thrown (the player reports them).</summary>
		public static int exceptionCount { get; private set; }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	/// <summary>
	/// Unity's immediate-mode GUI: nothing is drawn. What the player types (Type) goes into the next text field that
	/// the code shows, and the next button is pressed after it, as a keyboard's text and its return would.
	/// </summary>
	public static class GUI
	{
		static string s_typed;
		static bool s_submit;
		/// <summary>The player's hook: text for the GUI's text field, then its button.</summary>
		public static void Type(string text) { s_typed = text; }
		public static string TextField(Rect position, string text, int maxLength) { return Take(text); }
		public static string TextArea(Rect position, string text) { return Take(text); }
		static string Take(string text)
		{
			if (s_typed == null) return text;
			text = s_typed;
			s_typed = null;
			s_submit = true;
			return text;
		}
		public static bool Button(Rect position, string text)
		{
			bool pressed = s_submit;
			s_submit = false;
			return pressed;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset(byte[] bytes) { m_bytes = bytes; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
		public byte[] bytes { get { return m_bytes; } }
	}

	/// <summary>
	/// Loads what the game ships in its Resources folder (text and bytes, as TextAsset). Prefabs, textures, materials
	/// and sounds are Unity's serialized assets that aren't written: those come back as blank placeholders.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
		static readonly string[] TEXT_EXTENSIONS = { ".txt", ".bytes", ".json", ".csv", ".xml", ".tsv" };
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>
		/// Unlike Unity, which gives null for a path with no asset, any type but TextAsset that
		/// isn't found as a text file comes back as a blank placeholder, and each result is cached
		/// by type name and path.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object cached;
			if (s_cache.TryGetValue(key, out cached) && cached) return cached;
			Object found = null;
			if (type == typeof(Object) || type == typeof(TextAsset))
				foreach (string ext in TEXT_EXTENSIONS)
				{
					string file = Path.Combine(root, path + ext);
					if (File.Exists(file)) { found = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) }; break; }
				}
			if (found == null && type != typeof(TextAsset))
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				// the map pictures (map2d/) are textures: a blank one
				if (type == typeof(Object) && path.StartsWith("map2d/", StringComparison.Ordinal)) found = new Texture2D { name = name };
				else if (type == typeof(Object) || type == typeof(GameObject)) found = Placeholder(name);
				else if (typeof(Component).IsAssignableFrom(type)) found = Placeholder(name).GetComponent(type);
				else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) { found = (Object)Activator.CreateInstance(type); found.name = name; }
			}
			if (found != null) s_cache[key] = found;
			return found;
		}
		/// <summary>A blank asset outside the scene, as a prefab that isn't written.</summary>
		internal static GameObject Placeholder(string name)
		{
			GameObject go = new GameObject(name, false);
			go.m_placeholder = true;
			return go;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	/// <summary>AddComponent adds the required components first, when the object lacks them.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type[] m_types;
		public RequireComponent(Type type) { m_types = new[] { type }; }
		public RequireComponent(Type type, Type type2) { m_types = new[] { type, type2 }; }
	}
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>
		/// The active scene is always named Main here.
		/// </summary>
		static Scene s_active = new Scene { name = "Main" };
		public static Scene GetActiveScene() { return s_active; }
	}
}
