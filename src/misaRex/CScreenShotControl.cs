namespace misaRex
{
	/// <summary>
	/// 写真撮影モード (GameDataSet.m_ScreenShotControl): 撮影のためにUIを隠しているか。
	/// 撮影の画面はこのフラグメントに無い: それを持ち込む側が setHideUI で切り替え、HUD (アクションボタン) が isHideUI を見る。
	/// </summary>
	public class CScreenShotControl
	{
		private bool m_hideUI = false;

		public bool isHideUI()
		{
			return m_hideUI;
		}

		public void setHideUI(bool hide)
		{
			m_hideUI = hide;
		}
	}
}
