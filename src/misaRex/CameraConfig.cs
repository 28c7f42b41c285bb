namespace misaRex
{
	/// <summary>
	/// 視点ごとのカメラ設定 (GameDataSet.m_myCameraCfg*)。距離は注視点からの長さ。
	/// </summary>
	public class CameraConfig
	{
		public float	m_defaultDistance;		// 基本の距離
		public float	m_defaultDistanceAim;	// 寄せていく先の距離
		public float	m_defaultDistanceCfg;	// 設定された距離
	}
}
