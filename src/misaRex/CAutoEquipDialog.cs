namespace misaRex
{
	/// <summary>
	/// 自動装備の確認ダイアログ (GameDataSet.m_autoEquipDialog) を出しているか。
	/// ダイアログの画面はこのフラグメントに無い: それを持ち込む側が開閉を setOpen で知らせ、チュートリアルの案内が isOpen を見る。
	/// </summary>
	public class CAutoEquipDialog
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
