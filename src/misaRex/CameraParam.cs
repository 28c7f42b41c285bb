namespace misaRex
{
	/// <summary>
	/// 自キャラのカメラの状態 (GameDataSet.m_myCamera)。
	/// </summary>
	public class CameraParam
	{
		public float	m_rotateY;		// 水平の回転 (度、0～360)
	}
}
