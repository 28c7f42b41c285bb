using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The in-process tests share the engine stand-in's static scene: they run one at a time.</summary>
	[CollectionDefinition("engine")]
	public class EngineCollection { }

	/// <summary>The player's first scene (UI Root with its camera and the resolution settings), made once.</summary>
	static class EngineScene
	{
		public static GameObject UiRoot()
		{
			GameObject root = GameObject.Find("UI Root");
			if (root != null) return root;
			root = new GameObject("UI Root");
			root.AddComponent<UIRoot>();
			root.AddComponent<UIPanel>();
			GameObject cam = new GameObject("Camera");
			cam.transform.SetParent(root.transform, false);
			cam.AddComponent<Camera>().orthographic = true;
			cam.AddComponent<UICamera>();
			GameObject settings = new GameObject("WLResolutionSettings");
			settings.transform.SetParent(root.transform, false);
			settings.AddComponent<WLResolutionSettings>();
			Frames(2);
			return root;
		}

		/// <summary>A copy of the prefab at path under a new object of its own under UI Root.</summary>
		public static GameObject Open(string path)
		{
			GameObject parent = new GameObject("test");
			parent.transform.SetParent(UiRoot().transform, false);
			return (GameObject)Object.Instantiate(Resources.Load(path), parent.transform);
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Engine.RunFrame();
		}
	}
}
