namespace misaRex
{
	/// <summary>
	/// メッセージ表示 (会話・お知らせの窓) の表示状態。
	/// </summary>
	public class GuiMessage
	{
		public enum MODE_VISIBLE
		{
			INVISIBLE,	// 出ていない
			VISIBLE,	// 出ている
		}

		private MODE_VISIBLE m_visibleMode = MODE_VISIBLE.INVISIBLE;

		public MODE_VISIBLE getVisibleMode()
		{
			return m_visibleMode;
		}
	}
}
