/*
 * Plain holder: the constructor stores both values in public fields, which callers may still
 * change.
 */
namespace mainMode
{
	// キャラクター選択画面で順に出すWebView ポップアップの要求 1件
	public class WebviewPopupRequestData
	{
		public wrap.String	m_url;		// 表示するページ
		public bool			m_hitClose;	// 閉じるボタンを出すか

		public WebviewPopupRequestData(wrap.String url, bool hitClose)
		{
			m_url = url;
			m_hitClose = hitClose;
		}
	}
}
