/*
 * Holds the player's swipe settings and forwards camera requests to the CameraController it was
 * built with. The static mode properties look up the game options on every read and pick the
 * setting for the current screen orientation.
 */
using UnityEngine;

namespace zalbeRo
{
	/// <summary>
	/// 自キャラ操作の設定と状態: スワイプの設定、カメラ
	/// </summary>
	public class PlayerControlData
	{
		// 操作タイプ (GameOptionDataSet の isOperationTallType / isOperationWideType の値)
		public const int OPERATION_TYPE_FIXED_PAD	= 0;	// 固定パッド (トラディショナルコントローラー)
		public const int OPERATION_TYPE_EASY		= 1;	// かんたん操作

		private gameMainParts.CameraController	m_cameraData;
		private bool	m_useSwipeAdjustForDPI = false;
		private float	m_swipeConvertSpeed = 1.0f;

		public PlayerControlData(gameMainParts.CameraController cameraData)
		{
			// The controller is not checked for null; cameraFront, onZoomImmediate and
			// ResetCameraSwitch all dereference it.
			m_cameraData = cameraData;
		}

		/// <summary>
		/// 今の画面の向きの操作タイプ (縦: Tall, 横: Wide)
		/// </summary>
		private static int getOperationType()
		{
			misaRex.GameOptionDataSet gop = (misaRex.GameOptionDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);
			// If the options instance is not available, easy mode is assumed.
			if (gop == null)
			{
				return OPERATION_TYPE_EASY;
			}
			// When RotateScreenNormal is true the tall setting is used, otherwise the wide one.
			return miveVan.ResolutionSetting.RotateScreenNormal() ? gop.isOperationTallType() : gop.isOperationWideType();
		}

		public static bool IsEasyPadMode
		{
			// Because the options are read again on each call, a changed option takes effect at
			// once.
			get { return getOperationType() == OPERATION_TYPE_EASY; }
		}

		public static bool IsFixedPadMode
		{
			// If the option holds a value other than 0 or 1, both IsEasyPadMode and IsFixedPadMode
			// are false.
			get { return getOperationType() == OPERATION_TYPE_FIXED_PAD; }
		}

		public bool UseSwipeAdjustForDPI
		{
			get { return m_useSwipeAdjustForDPI; }
			set { m_useSwipeAdjustForDPI = value; }
		}

		public float SwipeConvertSpeed
		{
			get { return m_swipeConvertSpeed; }
			set { m_swipeConvertSpeed = value; }
		}

		public gameMainParts.CameraController cameraData
		{
			get { return m_cameraData; }
		}

		/// <summary>
		/// カメラの前方向
		/// </summary>
		public Vector3 cameraFront
		{
			get { return m_cameraData.getFront(); }
		}

		/// <summary>
		/// タッチを取り消すか問い合わせる部品を登録する (問い合わせる側が無いので何もしない)
		/// </summary>
		public void addTouchCheckMessage(ITouchCheckMessage message)
		{
		}

		/// <summary>
		/// カメラの距離をすぐに変える
		/// </summary>
		public void onZoomImmediate(float distance)
		{
			m_cameraData.SetDistance(distance);
		}

		/// <summary>
		/// カメラを既定の位置に戻す
		/// </summary>
		public void ResetCameraSwitch()
		{
			m_cameraData.cameraReset();
		}
	}
}
