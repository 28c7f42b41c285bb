// Stand-in for the Unity engine: cameras, renderers, meshes, materials, textures, particles, animation, audio and
// physics. Data holders only: what is set is kept (a setter whose value nothing reads keeps nothing), Play/Stop
// change a state (a playing particle system counts its particles as it emits them), nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1 }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class Camera : Behaviour
	{
		static readonly List<Camera> s_cameras = new List<Camera>();
		public Camera() { s_cameras.Add(this); }
		public static Camera main
		{
			get
			{
				foreach (Camera c in s_cameras) if (c && c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		/// <summary>The camera being drawn: outside drawing, as in Unity, none.</summary>
		public static Camera current { get { return null; } }
		public static Camera[] allCameras { get { return s_cameras.FindAll(c => c && c.isActiveAndEnabled).ToArray(); } }

		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }
		public Rect pixelRect
		{
			get { return new Rect(rect.x * PixelWidth, rect.y * PixelHeight, rect.width * PixelWidth, rect.height * PixelHeight); }
			set { rect = new Rect(value.x / PixelWidth, value.y / PixelHeight, value.width / PixelWidth, value.height / PixelHeight); }
		}
		float PixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float PixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		/// <summary>
		/// The setter ignores its value, so aspect always follows pixelRect. In Unity, a set aspect
		/// is kept until ResetAspect is called.
		/// </summary>
		public float aspect { get { return pixelRect.height == 0f ? 1f : pixelRect.width / pixelRect.height; } set { } }
		public void Render() { }

		// Projection with the camera at its transform looking along its forward axis.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			if (orthographic)
				return new Vector3(0.5f + v.x / (2f * orthographicSize * aspect), 0.5f + v.y / (2f * orthographicSize), v.z);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * (v.z == 0f ? 1e-5f : v.z);
			return new Vector3(0.5f + v.x / (2f * h * aspect), 0.5f + v.y / (2f * h), v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			return transform.TransformPoint(new Vector3((p.x - 0.5f) * 2f * h * aspect, (p.y - 0.5f) * 2f * h, p.z));
		}
		public Vector3 ViewportToScreenPoint(Vector3 p) { Rect r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 v = ScreenToViewportPoint(p);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 origin = orthographic ? near : transform.position;
			return new Ray(origin, orthographic ? transform.forward : near - origin);
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a shader here, made and cached on first use. Unity returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_shaders.TryGetValue(name, out s)) s_shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();
		public Material() { }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		T Get<T>(string key, T fallback) { object v; return m_properties.TryGetValue(key, out v) ? (T)v : fallback; }
		public void SetColor(string name, Color c) { m_properties[name] = c; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetTexture(string name, Texture t) { m_properties[name] = t; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTextureOffset(string name, Vector2 offset) { m_properties[name + "_Offset"] = offset; }
		public Vector2 GetTextureOffset(string name) { return Get(name + "_Offset", Vector2.zero); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
		void Resize(int w, int h) { width = w; height = h; m_pixels = new Color[w * h]; }
		public void Apply() { }
		/// <summary>
		/// The mip level is ignored, and nothing ever writes m_pixels, so every entry is a zero
		/// colour. Unity returns the given mip level's pixels.
		/// </summary>
		public Color[] GetPixels(int miplevel) { return (Color[])m_pixels.Clone(); }
		/// <summary>Reads the size from a PNG or JPEG header; the pixels themselves are not decoded.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				Resize(BigEndian(data, 16), BigEndian(data, 20));
				return true;
			}
			for (int i = 2; data[0] == 0xFF && data[1] == 0xD8 && i + 8 < data.Length;)
			{
				if (data[i] != 0xFF) return false;
				int marker = data[i + 1], len = (data[i + 2] << 8) | data[i + 3];
				if (marker >= 0xC0 && marker <= 0xC2) { Resize((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]); return true; }
				i += 2 + len;
			}
			return false;
		}
		static int BigEndian(byte[] d, int o) { return (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3]; }
		/// <summary>
		/// This is empty here, so the texture is left unchanged. Unity copies the given screen or
		/// render-texture area into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; this.depth = depth; }
		public int depth { get; set; }
		public bool useMipMap { get; set; }
		public bool generateMips { get; set; }
		public bool isCreated { get; private set; }
		public bool Create() { isCreated = true; return true; }
	}

	public class Mesh : Object
	{
		/// <summary>
		/// These getters return the stored arrays, so writing into one changes the mesh. Unity's
		/// mesh getters return copies.
		/// </summary>
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		/// <summary>
		/// The submesh index is ignored, so the indices replace the whole triangle list. Unity sets
		/// them for that submesh only.
		/// </summary>
		public void SetTriangles(int[] indices, int submesh) { triangles = indices; }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices)
			{
				min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
				max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 f = Vector3.Cross(b - a, c - a);
				n[triangles[i]] += f; n[triangles[i + 1]] += f; n[triangles[i + 2]] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Renderer : Component
	{
		Material[] m_materials = new Material[] { new Material() };
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new Material[] { value }; } }
		/// <summary>
		/// material returns the shared material itself. Unity's material and materials give this
		/// renderer its own copies, so edits made through them here also reach other users of the
		/// shared material.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return m_materials; } set { m_materials = value; } }
		readonly Dictionary<string, object> m_block = new Dictionary<string, object>();
		public void SetPropertyBlock(MaterialPropertyBlock block) { m_block.Clear(); foreach (KeyValuePair<string, object> v in block.m_values) m_block[v.Key] = v.Value; }
		public void GetPropertyBlock(MaterialPropertyBlock dest) { dest.m_values.Clear(); foreach (KeyValuePair<string, object> v in m_block) dest.m_values[v.Key] = v.Value; }
	}

	/// <summary>Per-renderer material values.</summary>
	public class MaterialPropertyBlock
	{
		internal readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
		public void SetColor(string name, Color c) { m_values[name] = c; }
		public void SetVector(string name, Vector4 v) { m_values[name] = v; }
		public Color GetColor(string name) { object v; return m_values.TryGetValue(name, out v) ? (Color)v : new Color(0f, 0f, 0f, 0f); }
		public Vector4 GetVector(string name) { object v; return m_values.TryGetValue(name, out v) ? (Vector4)v : new Vector4(); }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public bool updateWhenOffscreen { get; set; }
	}

	public class Projector : Behaviour
	{
		public Material material { get; set; } = new Material();
		public float orthographicSize { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider { get; set; }
	}

	/// <summary>Nothing is simulated: no ray meets a collider.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return false; }
	}

	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constantMin, constantMax;
			public MinMaxCurve(float constant) { constantMin = constantMax = constant; }
		}
		public struct EmissionModule
		{
			internal ParticleSystem m_system;
			public bool enabled { get { return m_system.m_emission; } set { m_system.m_emission = value; } }
			public MinMaxCurve rate { get { return m_system.m_rate; } set { m_system.m_rate = value; } }
		}
		internal bool m_emission = true;
		internal MinMaxCurve m_rate = new MinMaxCurve(10f);
		// Each frame a playing, emitting system gives off rate particles a second, each living startLifetime seconds.
		static readonly List<ParticleSystem> s_systems = new List<ParticleSystem>();
		readonly List<float> m_deaths = new List<float>();
		float m_toEmit;
		public ParticleSystem() { s_systems.Add(this); }
		internal static void StepAll()
		{
			s_systems.RemoveAll(p => p.m_destroyed);
			foreach (ParticleSystem p in s_systems.ToArray())
			{
				p.m_deaths.RemoveAll(t => t <= Time.time);
				if (!p.isPlaying || !p.m_emission || !p.gameObject.activeInHierarchy) { p.m_toEmit = 0f; continue; }
				for (p.m_toEmit += p.m_rate.constantMax * Time.deltaTime; p.m_toEmit >= 1f; p.m_toEmit -= 1f) p.m_deaths.Add(Time.time + p.startLifetime);
			}
		}
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
		public int particleCount { get { return m_deaths.Count; } }
		public float startLifetime { get; set; } = 1f;
		public float startSize { get; set; } = 1f;
		public float time { get; set; }
		public EmissionModule emission { get { return new EmissionModule { m_system = this }; } }
		/// <summary>
		/// Play() and Stop() here affect only this system. In Unity, withChildren defaults to true,
		/// so the no-argument calls reach child systems too.
		/// </summary>
		public void Play() { isPlaying = true; time = 0f; }
		public void Play(bool withChildren) { Play(); if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { Stop(); if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = false; }
		public void Clear() { m_deaths.Clear(); }
		/// <summary>
		/// IsAlive() checks only this system here, while Unity's IsAlive() defaults withChildren to
		/// true.
		/// </summary>
		public bool IsAlive() { return isPlaying || particleCount > 0; }
		public bool IsAlive(bool withChildren)
		{
			if (!withChildren) return IsAlive();
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p.IsAlive()) return true;
			return false;
		}
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { m_events.Add(e); }
		public float length { get; set; } = 1f;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip != null ? clip.length : 0f; } }
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; set; }
	}

	public class Animation : Behaviour
	{
		static readonly List<Animation> s_animations = new List<Animation>();
		readonly List<AnimationState> m_states = new List<AnimationState>();
		public Animation() { s_animations.Add(this); }
		/// <summary>The player loop steps each live, enabled animation every frame, as it does the particle systems.</summary>
		internal static void StepAll()
		{
			s_animations.RemoveAll(a => a.m_destroyed);
			foreach (Animation a in s_animations.ToArray()) if (a.enabled && a.gameObject.isLive) a.Update();
		}
		AnimationClip m_clip;
		/// <summary>The default clip, with its state; a placeholder's (the prefab's, not written) is a blank one.</summary>
		public AnimationClip clip
		{
			get
			{
				if (m_clip == null && gameObject != null && gameObject.isPlaceholder) clip = new AnimationClip { name = gameObject.name };
				return m_clip;
			}
			set
			{
				m_clip = value;
				if (value != null && this[value.name] == null) m_states.Add(new AnimationState { clip = value, name = value.name });
			}
		}
		public WrapMode wrapMode { get; set; }
		public bool isPlaying { get { return m_states.Exists(s => s.enabled); } }
		public AnimationState this[string name] { get { return m_states.Find(s => s.name == name); } }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in m_states) o.enabled = false;
			s.enabled = true; s.time = 0f;
			return true;
		}
		public void Rewind() { foreach (AnimationState o in m_states) o.time = 0f; }
		void Update()
		{
			foreach (AnimationState s in m_states)
			{
				if (!s.enabled) continue;
				float from = s.time;
				s.time += Time.deltaTime * s.speed;
				// the clip's events whose time is passed in this frame
				if (s.clip != null)
					foreach (AnimationEvent e in s.clip.m_events.ToArray())
						if (e.time > from && e.time <= s.time) gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
				// Only Once and Default stop at the end. Under other modes, time grows past the
				// length without wrapping, so a looping clip's events fire on its first pass only,
				// while Unity fires them on each loop.
				if (s.time >= s.length && (s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default) && wrapMode != WrapMode.Loop) { s.enabled = false; s.time = 0f; }
			}
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		public string currentState { get; private set; }
		// A played state runs from the frame it is played; its clip (the controller's, not written) lasts a second.
		const float STATE_LENGTH = 1f;
		float m_playedAt;
		public void Play(string stateName) { currentState = stateName; m_playedAt = Time.time; }
		// Rebinding starts the played state again from its beginning.
		public void Rebind() { m_playedAt = Time.time; }
		/// <summary>
		/// Triggers are ignored in this stub. In Unity, a trigger sets a parameter that can start a
		/// transition.
		/// </summary>
		public void SetTrigger(string name) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { normalizedTime = currentState == null ? 0f : (Time.time - m_playedAt) * speed / STATE_LENGTH };
		}
	}

	public class AssetBundle : Object
	{
		readonly List<Object> m_assets = new List<Object>();
		/// <summary>
		/// Nothing here adds to m_assets, so this always returns an empty array, where Unity
		/// returns the bundle's assets.
		/// </summary>
		public Object[] LoadAllAssets() { return m_assets.ToArray(); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }
		public float time { get; set; }
		/// <summary>
		/// isPlaying stays true until Stop, and time never advances. In Unity, a clip that does not
		/// loop stops playing at its end.
		/// </summary>
		public void Play() { isPlaying = clip != null; time = 0f; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Immediate-mode drawing: nothing is drawn.</summary>
	public static class GL
	{
		public static void Vertex(Vector3 v) { }
		public static void TexCoord2(float x, float y) { }
		public static void Color(Color c) { }
	}
}
