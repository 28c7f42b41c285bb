/**
 * @file DrawObjBuffData.cs
 * @brief バフ情報のデータ管理クラス
 */

namespace dradeVik {
	/** バフ表示に利用するデータ構造体 */
	public class DrawObjBuffData
	{
		public	int		m_iconNo;

		public DrawObjBuffData()
		{
		}

		public void	clear()
		{
			m_iconNo	= 0;
		}
	};
}
