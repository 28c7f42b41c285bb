using UnityEngine;

namespace gameMainParts
{
	/// <summary>
	/// 移動パッドなどの入力の管理: 画面の向きを持つ (パッドの描画は無い)
	/// </summary>
	public class InputController : miveVan.IRotatedScreen
	{
		private ScreenOrientation m_orientation = ScreenOrientation.Unknown;

		/// <summary>
		/// 画面が回転した
		/// </summary>
		public void Rotated(ScreenOrientation orientation)
		{
			m_orientation = orientation;
		}
	}
}
