/*
 * Shows short text messages one at a time, fading each in, holding it, then fading it out.
 * Messages added with addInfo wait in a list and play in order with default timings. A message
 * given to interInfo takes priority over the list. The game loop must call proceed each frame to
 * advance the timers and start the next message, and draw renders whichever message is current,
 * with its fade applied as alpha.
 */
using System;

namespace misaRex {
	public class SimplePopInfo : observer.IModeGameMainObserver {
		/// <summary>
		/// Queued entry holding a message's text and color until its turn comes.
		/// </summary>
		private class InfoData
		{
			public wrap.String m_text;
			public int m_color;
			public InfoData(wrap.String text, int color)
			{
				m_text = text;
				m_color = color;
			}
		}

		/// <summary>
		/// Per-message fade state: proceed updates alpha from the elapsed time, and draw reads it.
		/// </summary>
		private class DispData
		{
			public enum DispPhase {
				NONE,
				INIT,
				DISP,
				FADE_OUT,
				END
			}
			public drawLib.FormatText	m_fmtText;
			public int	m_color;
			public float	m_alpha;
			public float	m_elapsedTime;
			public float	m_dispTime;
			public DispPhase	m_dispPhase;
			public float	m_fadeInTime;
			public float	m_fadeOutTime;

			public DispData(wrap.String text, int color,
							float dispTime, float fadeInTime, float fadeOutTime)
			{
				m_fmtText = new drawLib.FormatText();
				m_fmtText.setText(text);
				m_color = color;
				m_alpha = 0;
				m_elapsedTime = 0;
				m_dispTime = dispTime;
				m_dispPhase = DispPhase.INIT;
				m_fadeInTime = fadeInTime;
				m_fadeOutTime = fadeOutTime;
			}
			/// <summary>
			/// The first call moves INIT to DISP. The message then fades in, holds at full alpha,
			/// fades out, and reaches END once alpha hits zero.
			/// </summary>
			public void proceed(float frameTime)
			{
				m_elapsedTime += frameTime;
				if (m_dispPhase == DispPhase.INIT) {
					m_dispPhase = DispPhase.DISP;
				}
				switch (m_dispPhase) {
				case DispPhase.DISP:
					// Fade-in is linear: with fadeIn 0.5, an elapsed time of 0.25 gives alpha 0.5.
					if (m_elapsedTime < m_fadeInTime) {
						m_alpha = m_elapsedTime / m_fadeInTime;
						if (m_alpha > 1.0f) m_alpha = 1.0f;
					} else if (m_elapsedTime >= m_dispTime) {
						// Fade-out drops at twice the clock rate: with dispTime 3 and fadeOut 0.5,
						// elapsed 3.25 gives 2 × 0.25 = 0.5, and 3.5 gives 0.
						m_alpha = 2.0f * (m_fadeOutTime - (m_elapsedTime - m_dispTime));
						if (m_alpha < 0.0f) m_alpha = 0.0f;
						if (m_alpha > 1.0f) m_alpha = 1.0f;
					} else {
						m_alpha = 1.0f;
					}
					if (m_elapsedTime >= m_dispTime) {
						m_dispPhase = DispPhase.FADE_OUT;
					}
					break;
				case DispPhase.FADE_OUT:
					if (m_elapsedTime >= m_dispTime + m_fadeOutTime) {
						m_alpha = 0.0f;
					} else {
						m_alpha = 2.0f * (m_fadeOutTime - (m_elapsedTime - m_dispTime));
						if (m_alpha < 0.0f) m_alpha = 0.0f;
						if (m_alpha > 1.0f) m_alpha = 1.0f;
					}
					// END is reached only when alpha is exactly zero, and the owner then discards
					// the message.
					if (m_alpha == 0.0f) {
						m_dispPhase = DispPhase.END;
					}
					break;
				case DispPhase.END:
					m_alpha = 0;
					break;
				}
			}
		}

		private const float DEFAULT_DISP_TIME = 3.0f;		//	基本的に3秒間表示する
		private const float DEFAULT_FADEIN_TIME = 0.5f;
		private const float DEFAULT_FADEOUT_TIME = 0.5f;
		private InstanceManager		m_im = InstanceManager.getInstance();
		private GameDataSet		m_iGDS;
		private DispData		m_dispData;
		private DispData		m_interDispData;
		/// <summary>
		/// The head of this list is the message now on screen; it is removed only when its display
		/// ends.
		/// </summary>
		private wrap.Vector		m_infoList =  new wrap.Vector();

		public SimplePopInfo()
		{

		}

		public void cleanup()
		{
			// Besides clearing everything as clearList does, this fetches the game data set from
			// the instance manager.
			m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
			m_dispData = null;
			m_interDispData = null;
			m_infoList.removeAllElements();
		}

		public void clearList()
		{
			m_dispData = null;
			m_interDispData = null;
			m_infoList.removeAllElements();
		}

		//
		//	いくつか表示したいときは複数回呼び出してください。
		//	表示している延長線上に表示が有ります。
		//	対応している色はDraw.CHAR_COLORXXX() 参照  
		//	（白の場合、白の上に点滅で白と表示されちゃって、見づらいかも）
		public void addInfo(wrap.String text, int color)
		{
			m_infoList.addElement(new InfoData(text, color));
		}

		//	リストに関係なく、ほぼ即時表示したいときはこちらを仕様してください。
		//	表示が終わるとすぐ消えます。
		public void interInfo(wrap.String text, int color,
								float dispTime, float fadeInTime, float fadeOutTime)
		{
			// Replaces any interrupting message already in progress, which then disappears at
			// once.
			m_interDispData = new DispData(text, color,
											dispTime, fadeInTime, fadeOutTime);
		}

		//-----------------  observer.IModeGameMainObserver  -------------------

		public void draw(drawLib.Graphics g, int drawType, int dcFlags)
		{
			if ((dcFlags & (int)GameDataSet.DC_FLAG.DF_NO_STATUS) != 0) {
				return;
			}
			if (m_dispData == null && m_interDispData == null) {
				return;
			}
			DispData dispData = null;
			
			// An interrupting message is drawn in place of the queued one.
			if (m_interDispData != null) {
				dispData = m_interDispData;
			} else {
				dispData = m_dispData;
			}
			if (dispData == null) {
				return;
			}
			GuiManPushData guiMgrData =  GuiManager.pushSetting("drawLib",
											GuiManager.PUSH_SETTING_ID.DISP_BATTLE_STATUS, (miveVan.LayoutObject)null);
			miveVan.FontObject font = GuiManager.defaultFont;

			int	dispX = 0;
			int	dispY = 0;
			if (miveVan.ResolutionSetting.RotateScreenNormal()) {
				dispY = 390;
			} else {
				dispY = 230;
			}
			int	width = -1;
			if (miveVan.ResolutionSetting.RotateScreenNormal()) {
				width = 240;
			} else {
				width = 240;
			}
			// Centers the 240-pixel panel: on a 480-wide virtual screen, dispX is (480 − 240) / 2
			// = 120.
			dispX = (miveVan.LayoutObject.VirtualScrWidth - width) / 2;
			
			int	height = 0;
			int	disp_c = dispData.m_color;
			// Keeps the low 24 color bits and puts alpha in the top byte: alpha 0.5 gives
			// (int)127.5 = 127.
			disp_c = (disp_c & 0x00ffffff) | (((int)(dispData.m_alpha * 255.0f) << 24));
			dispData.m_fmtText.draw(font, disp_c,
										dispX, dispY,					// 描画位置
										width, -1,		// パネル寸法，現状、横だけ指定可能
										0, 0,	// パネルのマージン　(両端から何ピクセル文余白を空けるか）
										1.0f,		// フォント拡大率
									0,							// ハンドルの位置 余白はこの指定より優先
									0,
									-1,				// 表示文字数制限　-1なら無制限
									true,			// メニュー未選択用の色を使うか
									false,			// ボーダも表示するか
									false,			// 末尾に"-"を表示するか
									false,			// 強制改行
									height);		// 表示高さ

			GuiManager.popSetting(guiMgrData);
		}

		public void proceed(float frameTime)
		{
			// The next queued message is prepared even while an interruption plays, but its timer
			// does not run until the interruption ends.
			if (m_dispData == null && m_infoList.size() > 0) {
				InfoData infoData = (InfoData)m_infoList.elementAt(0);
				belmelin.Utilwl3d.log(2, "SimplePopInfo: " + infoData.m_text);	// 出す文をログにも残す
				m_dispData = new DispData(infoData.m_text, infoData.m_color,
											DEFAULT_DISP_TIME,
											DEFAULT_FADEIN_TIME,
											DEFAULT_FADEOUT_TIME);
			}
			if (m_interDispData != null) {
				m_interDispData.proceed(frameTime);
				if (m_interDispData.m_dispPhase == DispData.DispPhase.END) {
					m_interDispData = null;
				}
			} else if (m_dispData != null) {
				m_dispData.proceed(frameTime);
				if (m_dispData.m_dispPhase == DispData.DispPhase.END) {
					// Removes the head entry, so the next call starts the following message.
					m_infoList.removeElementAt(0);
					m_dispData = null;
				}
			}
		}

		public void exit()
		{
			clearList();
		}

		public void keyEventProceed(util.MultiKeyInput mkeyInp, int mCtrl)
		{
		}
	}
}
