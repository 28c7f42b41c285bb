namespace misaRex
{
	/// <summary>
	/// エリアワープの案内 (行き先の確認, GameDataSet.m_AreaWarpInfo) を出しているか。
	/// 案内の画面はこのフラグメントに無い: それを持ち込む側が開閉を setOpen で知らせ、チュートリアルの案内が isOpen を見る。
	/// </summary>
	public class CAreaWarpInfo
	{
		private bool m_open = false;

		public bool isOpen()
		{
			return m_open;
		}

		public void setOpen(bool open)
		{
			m_open = open;
		}
	}
}
