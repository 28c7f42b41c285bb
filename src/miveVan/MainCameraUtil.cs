/*
 * Finds camera objects relative to Camera.main, the first enabled camera tagged MainCamera, and
 * moves that camera. Every lookup returns null when no such camera exists. Children are found by
 * name directly under its transform; the normal camera falls back to the main camera itself and
 * the sky camera does not. A static flag records the VR setting, and a visibility test projects an
 * object's position through the 3D UI camera.
 */
using UnityEngine;

namespace miveVan
{
	/// <summary>
	/// メインカメラまわり。メインカメラは MainCamera タグのカメラのオブジェクト、通常カメラはその子 "CameraMain"
	/// (なければメインカメラ自身)、空カメラは子 "SkyCamera"。VR (Oculus) の設定を持つ。
	/// </summary>
	public static class MainCameraUtil
	{
		private static bool s_oculusRift;

		public static GameObject getMainCameraObject()
		{
			Camera cam = Camera.main;
			return cam == null ? null : cam.gameObject;
		}

		public static GameObject getNormalCameraObject()
		{
			return findChild("CameraMain", true);
		}

		public static GameObject getSkyCameraObject()
		{
			return findChild("SkyCamera", false);
		}

		private static GameObject findChild(string childName, bool orMain)
		{
			GameObject main = getMainCameraObject();
			if (main == null) return null;
			// Transform.Find looks only at direct children by that name, or at a path.
			Transform t = main.transform.Find(childName);
			return t != null ? t.gameObject : (orMain ? main : null);
		}

		public static void setMainCameraPosition(Vector3 pos)
		{
			GameObject main = getMainCameraObject();
			if (main != null) main.transform.position = pos;
		}

		public static void setupOculusRigtVR(bool enable) { s_oculusRift = enable; }
		public static bool isEnableOculusRift() { return s_oculusRift; }

		// オブジェクトの位置が NGUI 3D カメラの視野に入っているか
		public static bool checkSeeObjectForNGUI3D(GameObject obj)
		{
			Camera cam = WLUITools.FindNGUI3DCamera();
			if (cam == null || obj == null) return false;
			Vector3 v = cam.WorldToViewportPoint(obj.transform.position);
			// Viewport x and y inside 0..1 mean the point is within the frustum sides. z > 0
			// excludes points behind the camera, which can also project into that range.
			return v.z > 0f && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
		}
	}
}
