/*
 * Lazily creates one shared instance that turns VR on and sets up the main camera once.
 * SetupHMDDevice does nothing when no headset is present.
 */
using UnityEngine.VR;

/// <summary>
/// VRヘッドセットのセットアップ管理 (シングルトン)
/// </summary>
public class VRManager
{
	private static VRManager s_instance;

	private bool m_setupStarted = false;	// セットアップ開始済み

	public static VRManager instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new VRManager();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// VRの表示を開始する (メインカメラをVR用に切り替える)
	/// </summary>
	public void BeginVRSetup()
	{
		if (m_setupStarted)
		{
			return;
		}
		// The flag is set before the camera call and never reset, so every later call returns
		// early.
		m_setupStarted = true;
		miveVan.MainCameraUtil.setupOculusRigtVR(true);
	}

	/// <summary>
	/// ヘッドセットが接続されていればVRを有効にしてセットアップを始める
	/// </summary>
	public void SetupHMDDevice()
	{
		if (!VRDevice.isPresent)
		{
			return;
		}
		VRSettings.enabled = true;
		BeginVRSetup();
	}
}
