/*
 * Holds the camera's distance, pitch, yaw and aspect as plain values. cameraReset loads the
 * distance and yaw from the game data set, the setters adjust them, and getFront turns pitch and
 * yaw into a direction.
 */
using UnityEngine;

namespace gameMainParts
{
	/// <summary>
	/// 自キャラを映すカメラの状態: 距離、見下ろし角(X回転)、向き(Y回転)、画面の縦横比。描画は無い。
	/// </summary>
	public class CameraController
	{
		public const float DEFAULT_ROTATE_X = 30.0f;	// 既定の見下ろし角(度)

		private float m_distance = 0.0f;				// 注視点からの距離
		private float m_rotateX = DEFAULT_ROTATE_X;		// 見下ろし角(度)
		private float m_rotateY = 0.0f;					// 向き(度)
		private float m_aspect = 1.0f;					// 画面の横/縦

		/// <summary>
		/// カメラを自キャラの後ろの既定の位置に戻す
		/// </summary>
		public void cameraReset()
		{
			misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
			// With no game data set, the distance and yaw keep their current values and only the
			// pitch is reset.
			if (gds != null)
			{
				m_distance = gds.m_myCameraCfgBack.m_defaultDistance;
				m_rotateY = gds.getRotate();
			}
			m_rotateX = DEFAULT_ROTATE_X;
		}

		/// <summary>
		/// 見下ろし角を設定する (add なら今の角度に足す)
		/// </summary>
		public void SetRotateXCamera(float rotateX, bool add)
		{
			// The pitch is not clamped or wrapped.
			m_rotateX = add ? (m_rotateX + rotateX) : rotateX;
		}

		/// <summary>
		/// 向きを設定する (add なら今の向きに足す)
		/// </summary>
		public void SetRotateYCamera(float rotateY, bool add)
		{
			// Wraps the yaw into [0, 360). 350+20 gives 370, which becomes 10. -30 stays -30 after
			// the first %, then +360 gives 330.
			m_rotateY = ((add ? (m_rotateY + rotateY) : rotateY) % 360.0f + 360.0f) % 360.0f;
		}

		public float GetDistance()
		{
			return m_distance;
		}

		public void SetDistance(float distance)
		{
			m_distance = distance;
		}

		/// <summary>
		/// 画面サイズ(回転)に合わせる
		/// </summary>
		public void setScreenSize(int width, int height)
		{
			// A zero height gives 1 instead of an infinite ratio.
			m_aspect = (height == 0) ? 1.0f : (float)width / (float)height;
		}

		/// <summary>
		/// カメラの前方向 (Unity 座標の単位ベクトル)
		/// </summary>
		public Vector3 getFront()
		{
			// A positive pitch tilts the direction downward. At pitch 30 and yaw 0 it is (0, -0.5,
			// 0.866).
			return Quaternion.Euler(m_rotateX, m_rotateY, 0.0f) * Vector3.forward;
		}
	}
}
