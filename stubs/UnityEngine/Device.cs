// Stand-in for the Unity engine: the Android bridge (AndroidJavaClass, AndroidJavaObject), the web request
// (WWW, WWWForm), the system info and the VR headset (none unless one is plugged in). The code reaches the
// Android bridge only on Android, which this desktop build never is: a call there fails as it would on a
// machine without Java.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_className;
		public AndroidJavaObject(string className, params object[] args) { m_className = className; }
		Exception NoJava() { return new InvalidOperationException("no Java VM on this platform: " + m_className); }
		public T Call<T>(string method, params object[] args) { throw NoJava(); }
		public void Call(string method, params object[] args) { throw NoJava(); }
		public T CallStatic<T>(string method, params object[] args) { throw NoJava(); }
		public void CallStatic(string method, params object[] args) { throw NoJava(); }
		public T GetStatic<T>(string field) { throw NoJava(); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { m_fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in m_fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	/// <summary>An HTTP request, sent in the background; isDone turns true when the answer (or the error) is in.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly System.Threading.Tasks.Task m_task;
		byte[] m_bytes = new byte[0];
		public string url { get; private set; }
		public string error { get; private set; }
		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			m_task = System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage res = form == null ? await s_client.GetAsync(url)
						: await s_client.PostAsync(url, new ByteArrayContent(form.data) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } });
					m_bytes = await res.Content.ReadAsByteArrayAsync();
					if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
			});
		}
		public bool isDone { get { return m_task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public byte[] bytes { get { return m_bytes; } }
		public void Dispose() { }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}

	public static class LayerMask
	{
		static readonly List<string> s_layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>The layer's index, a new one for a name not seen before (as a project's layer list would hold it).</summary>
		public static int NameToLayer(string name)
		{
			int i = s_layers.IndexOf(name);
			if (i >= 0) return i;
			s_layers.Add(name);
			return s_layers.Count - 1;
		}
	}
}

namespace UnityEngine.VR
{
	public enum VRDeviceType { None, Oculus }
	public enum VRNode { Head }

	/// <summary>Unity loads the headset's device while VR is on and a headset is there.</summary>
	public static class VRSettings
	{
		public static bool enabled { get; set; }
		public static VRDeviceType loadedDevice { get { return enabled && VRDevice.isPresent ? VRDevice.type : VRDeviceType.None; } }
	}
	/// <summary>The head's pose, from where Recenter last put the origin.</summary>
	public static class InputTracking
	{
		static Vector3 s_center;
		public static void Recenter() { s_center = VRDevice.headPosition; }
		public static Vector3 GetLocalPosition(VRNode node) { return VRDevice.headPosition - s_center; }
	}
	/// <summary>The headset: this machine has none until the player's hook plugs one in (Connect) and moves it (headPosition).</summary>
	public static class VRDevice
	{
		public static bool isPresent { get { return type != VRDeviceType.None; } }
		public static VRDeviceType type { get; private set; }
		public static Vector3 headPosition { get; set; }
		public static void Connect(VRDeviceType device) { type = device; }
	}
}
