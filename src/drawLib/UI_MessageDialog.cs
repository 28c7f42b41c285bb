/*
 * メッセージダイアログ。文字列と0個以上のボタンを持ち、キーかタッチでボタンを選ぶと閉じる。
 * 呼び出し側は毎フレームKeyInputを呼び、IsOpenがfalseになったらGetSelectIndexで選ばれたボタンを見る。
 * 開いたまま見る呼び出し側のために、ボタンを選んだフレームは開いたままで選んだボタンを返し(選ぶまでは-1)、次のKeyInputで閉じる。
 * 描画(Draw)は枠・文字・ボタンの文字をGuiManagerへ渡すだけで、自分では何も描かない。
 */
using System.Collections.Generic;
using miveVan;
using String = wrap.String;

namespace drawLib
{
	/// <summary>
	/// Typical order: Clear, then the text, button and mode setters, then SetCalcSize and a
	/// positioning call, then Open. After Open, KeyInput and Draw run each frame until IsOpen turns
	/// false. Open turns the current position, size and button count into touch rectangles, so any
	/// later layout change needs another Open.
	/// </summary>
	public class UI_MessageDialog
	{
		// キー(KeyMapperの番号)
		private const int KEY_DOWN		= 0;
		private const int KEY_LEFT		= 1;
		private const int KEY_RIGHT		= 2;
		private const int KEY_UP		= 3;
		private const int KEY_SELECT	= 20;

		private const int MARGIN			= 20;	// 枠と文字の間
		private const int BUTTON_HEIGHT		= 44;	// ボタンの高さ
		private const int BUTTON_SPACE		= 8;	// ボタンの間隔
		private const int BUTTON_MIN_WIDTH	= 160;	// ボタンの最小幅

		private bool	m_open = false;
		private int		m_frameType = 0;			// 枠の種類(Clearの引数)
		private String	m_string = new String(string.Empty);
		private bool	m_centering = false;		// 行を中央揃え
		private bool	m_customSelect = false;		// ボタンで選ぶ
		private bool	m_noDrawWaitMark = false;	// 送りマークを出さない
		private bool	m_stringMove = true;		// 文字を1文字ずつ出す
		private bool	m_lockUserCtr = false;		// 操作を受け付けない
		private int		m_backAlpha = 200;			// 背景の不透明度(0～255)
		private int		m_selectIndex = 0;
		private bool	m_decided = false;			// ボタンを選んだ (次のKeyInputで閉じる)
		private List<String> m_buttonText = new List<String>();
		private int		m_buttonWidth = BUTTON_MIN_WIDTH;
		private int		m_x, m_y, m_w, m_h;
		private int		m_priorityOffset = 0;		// 描画の優先度に足す値

		private TouchRect[]	m_buttonRect = new TouchRect[0];
		private TouchRect	m_screenRect;			// ボタンの無いときに画面のどこでも閉じる

		/// <summary>設定をすべて消す。frameTypeは枠の種類(GuiSmallDialog.InfoParam.*など)</summary>
		public void Clear(int frameType)
		{
			// m_open, m_decided and the touch rectangles are left alone here. Clearing an open
			// dialog therefore leaves it open with its old rectangles.
			m_frameType = frameType;
			m_string = new String(string.Empty);
			m_centering = false;
			m_customSelect = false;
			m_noDrawWaitMark = false;
			m_stringMove = true;
			m_lockUserCtr = false;
			m_backAlpha = 200;
			m_selectIndex = 0;
			m_buttonText.Clear();
			m_buttonWidth = BUTTON_MIN_WIDTH;
			m_x = m_y = m_w = m_h = 0;
			m_priorityOffset = 0;
		}

		/// <summary>描画の優先度に足す値 (ほかの描画の下に出すときは負)</summary>
		public void SetPriorityOffset(int offset)			{ m_priorityOffset = offset; }

		public void SetString(String str)
		{
			// Null becomes an empty String, so SetCalcSize and Draw can call ToString without a
			// null check.
			m_string = (str == null) ? new String(string.Empty) : str;
		}

		public void SetCenteringMode(bool centering)		{ m_centering = centering; }
		// 選ばせるダイアログは、ボタンを決めていなければ「はい」「いいえ」
		public void SetCustomSelect(bool customSelect)
		{
			m_customSelect = customSelect;
			// Yes/No is filled in only when the list is empty, so texts set earlier survive. Texts
			// set afterwards overwrite the defaults by index.
			if (customSelect && m_buttonText.Count == 0)
			{
				SetDefaultYesNoButton();
			}
		}
		public void SetNoDrawWaitMarkMode(bool noDraw)		{ m_noDrawWaitMark = noDraw; }
		public void SetStringMoveMode(bool move)			{ m_stringMove = move; }
		public void SetStringMove(bool move)				{ m_stringMove = move; }
		public void SetLockUserCtr(bool lockCtr)			{ m_lockUserCtr = lockCtr; }
		public void SetBackAlpha(int alpha)					{ m_backAlpha = alpha; }
		public void SetSelectIndex(int index)				{ m_selectIndex = index; }
		/// <summary>
		/// While open and undecided this returns -1. In the one frame between deciding and closing
		/// it returns the chosen index. Once closed it returns m_selectIndex, so a dialog closed
		/// without buttons reports the last index set, which is 0 after Clear.
		/// </summary>
		public int GetSelectIndex()							{ return (m_open && !m_decided) ? -1 : m_selectIndex; }
		public bool IsOpen()								{ return m_open; }

		/// <summary>ボタンの数。文字は空で用意する</summary>
		public void SetButtonNum(int num)
		{
			m_buttonText.Clear();
			for (int i = 0; i < num; i++)
			{
				m_buttonText.Add(new String(string.Empty));
			}
		}

		public void SetButtonText(int index, String text)
		{
			// Pads with empty texts up to index, so SetButtonText(3, t) on an empty list gives
			// four entries with 0 to 2 empty. A negative index skips the loop, and the list
			// indexer then throws.
			while (m_buttonText.Count <= index)
			{
				m_buttonText.Add(new String(string.Empty));
			}
			m_buttonText[index] = text;
		}

		/// <summary>「はい」「いいえ」の2つのボタンにする(0がはい)</summary>
		public void SetDefaultYesNoButton()
		{
			SetButtonNum(2);
			SetButtonText(0, util.Util.getGameMessage(688));
			SetButtonText(1, util.Util.getGameMessage(689));
		}

		/// <summary>ボタンの枠の幅をいちばん長いボタン文字の幅に合わせる</summary>
		public void SetFrameY(int maxTextWidth)
		{
			// Width is the text width plus both margins, never below 160: a text width of 150
			// gives 190, and 100 gives 160.
			m_buttonWidth = System.Math.Max(BUTTON_MIN_WIDTH, maxTextWidth + MARGIN * 2);
		}

		public void SetXY(int x, int y)
		{
			m_x = x;
			m_y = y;
		}

		public void SetSize(int w, int h)
		{
			m_w = w;
			m_h = h;
		}

		/// <summary>画面が回ったときの置き直し。resetSizeなら大きさも計算し直させる</summary>
		public void rotateSetting(int x, int y, bool resetSize)
		{
			SetXY(x, y);
			if (resetSize)
			{
				// A zero size means the caller must call SetCalcSize or SetSize again. The touch
				// rectangles keep the old layout until the next Open.
				m_w = m_h = 0;
			}
		}

		/// <summary>文字列(nullなら設定済みの文字列)とボタンから大きさを決める。addW,addHは足す余白</summary>
		public void SetCalcSize(String str, int addW, int addH)
		{
			string text = ((str != null) ? str : m_string).ToString();
			// @n is treated as a line break. Draw splits the text the same way, so the measured
			// and drawn line counts agree.
			string[] lines = text.Replace("@n", "\n").Split('\n');
			int textW = 0;
			foreach (string line in lines)
			{
				textW = System.Math.Max(textW, textWidth(line));
			}
			// Width is the wider of the longest line and the button width, plus both margins and
			// addW. The button width counts only when buttons exist.
			int w = System.Math.Max(textW, (m_buttonText.Count > 0) ? m_buttonWidth : 0) + MARGIN * 2 + addW;
			// Example: two lines at a line height of 24, with two buttons and addH 0, give 48 + 40
			// + 2 * 52 = 192. Buttons add height even when m_customSelect is off, although
			// makeRects then builds no button rectangles.
			int h = lines.Length * lineHeight() + MARGIN * 2 + addH;
			if (m_buttonText.Count > 0)
			{
				h += m_buttonText.Count * (BUTTON_HEIGHT + BUTTON_SPACE);
			}
			m_w = w;
			m_h = h;
		}

		/// <summary>画面の中央に置く</summary>
		public void setCenterPos()
		{
			// Uses integer halves of the leftover space. A dialog larger than the virtual screen
			// gets a negative position.
			m_x = (LayoutObject.VirtualScrWidth - m_w) / 2;
			m_y = (LayoutObject.VirtualScrHeight - m_h) / 2;
		}

		/// <summary>画面の中央からofsX,ofsYずらして置く</summary>
		public void SetScreenCenterPos_Default(int ofsX, int ofsY)
		{
			// Reads m_w and m_h, so the size must be set before this call.
			setCenterPos();
			m_x += ofsX;
			m_y += ofsY;
		}

		public void Open()
		{
			m_open = true;
			m_decided = false;
			// m_decided is reset before the rectangles are rebuilt, so a reopened dialog accepts a
			// new choice.
			makeRects();
		}

		public void Close()
		{
			m_open = false;
		}

		/// <summary>閉じて後始末する</summary>
		public void exit()
		{
			Close();
			m_buttonRect = new TouchRect[0];
			m_screenRect = null;
			m_buttonText.Clear();
		}

		/// <summary>キーとタッチでボタンを選ぶ。決まったら閉じる</summary>
		public void KeyInput(util.MultiKeyInput mkeyInput)
		{
			// The lock is checked before m_decided, so a dialog locked right after a choice stays
			// open until it is unlocked.
			if (!m_open || m_lockUserCtr)
			{
				return;
			}
			// Closing one call after deciding gives callers that poll while the dialog is open one
			// frame to read the choice through GetSelectIndex.
			if (m_decided)
			{
				Close();
				return;
			}
			int num = m_buttonText.Count;
			if (m_customSelect && num > 0)
			{
				if (mkeyInput.oneCheckKey(KEY_UP) || mkeyInput.oneCheckKey(KEY_LEFT))
				{
					// Wraps backwards: with 2 buttons, index 0 becomes (0 + 2 - 1) % 2 = 1.
					m_selectIndex = (m_selectIndex + num - 1) % num;
				}
				else if (mkeyInput.oneCheckKey(KEY_DOWN) || mkeyInput.oneCheckKey(KEY_RIGHT))
				{
					m_selectIndex = (m_selectIndex + 1) % num;
				}
				// Checked after the arrow keys, so a move and a select in the same frame decide on
				// the button moved to.
				if (mkeyInput.oneCheckKey(KEY_SELECT))
				{
					m_decided = true;
					return;
				}
				for (int i = 0; i < m_buttonRect.Length; i++)
				{
					// The first rectangle that reports a release wins; later rectangles are not
					// checked this frame.
					if (m_buttonRect[i].hitCheck() == TouchRect.HIT_RELEASE)
					{
						m_selectIndex = i;
						m_decided = true;
						return;
					}
				}
			}
			else
			{
				// ボタンが無ければ、決定キーか画面のタッチで閉じる
				if (mkeyInput.oneCheckKey(KEY_SELECT) ||
					(m_screenRect != null && m_screenRect.hitCheck() == TouchRect.HIT_RELEASE))
				{
					// Closes at once without setting m_decided, so GetSelectIndex then reports
					// m_selectIndex.
					Close();
				}
			}
		}

		/// <summary>枠・文字・ボタンをGuiManagerへ渡す(ofsX,ofsYは画面の補正)。drawBackなら背景も</summary>
		public void Draw(Graphics g, bool drawBack, int ofsX, int ofsY)
		{
			if (!m_open || g == null)
			{
				return;
			}
			// Raised only after the early return and lowered by the same amount at the end, so the
			// base priority seen by other drawers is unchanged.
			GuiManager.addBasePriority(m_priorityOffset);
			if (drawBack)
			{
				GuiManager.setColor(Graphics.getColorOfRGB(0, 0, 0, m_backAlpha));
				GuiManager.fillRect(m_x + ofsX, m_y + ofsY, m_w, m_h, 0);
			}
			GuiManager.setColor(Graphics.getColorOfRGB(255, 255, 255));
			string[] lines = m_string.ToString().Replace("@n", "\n").Split('\n');
			int y = m_y + ofsY + MARGIN;
			foreach (string line in lines)
			{
				// Centered lines start (m_w - line width) / 2 from m_x; other lines start one
				// margin in.
				int x = m_centering ? m_x + (m_w - textWidth(line)) / 2 : m_x + MARGIN;
				GuiManager.drawString(new String(line), x + ofsX, y, 1);
				y += lineHeight();
			}
			for (int i = 0; i < m_buttonRect.Length; i++)
			{
				// In custom mode the selected button is drawn at 255 and the others at 192.
				int c = (m_customSelect && i == m_selectIndex) ? 255 : 192;
				m_buttonRect[i].msgDraw(m_buttonText[i], Graphics.getColorOfRGB(c, c, c), MARGIN + ofsX, 10 + ofsY, 2);
			}
			GuiManager.addBasePriority(-m_priorityOffset);
		}

		// 判定矩形を今の位置とボタン数で作る
		private void makeRects()
		{
			int num = m_customSelect ? m_buttonText.Count : 0;
			m_buttonRect = new TouchRect[num];
			// Buttons are stacked upward from the bottom margin. Example: y 100, height 300 and
			// two buttons give a top of 100 + 300 - 20 - 104 + 8 = 284. The second button then
			// spans 336 to 380, ending one margin above the bottom.
			int top = m_y + m_h - MARGIN - num * (BUTTON_HEIGHT + BUTTON_SPACE) + BUTTON_SPACE;
			for (int i = 0; i < num; i++)
			{
				m_buttonRect[i] = new TouchRect("MessageDialogButton" + i, null);
				m_buttonRect[i].setPos(m_x + (m_w - m_buttonWidth) / 2, top + i * (BUTTON_HEIGHT + BUTTON_SPACE), m_buttonWidth, BUTTON_HEIGHT);
			}
			// The full-screen rectangle is built even when buttons exist, but KeyInput checks it
			// only in the no-button branch.
			m_screenRect = new TouchRect("MessageDialogScreen", null);
			m_screenRect.setPos(0, 0, LayoutObject.VirtualScrWidth, LayoutObject.VirtualScrHeight);
			// 開いたときに押していた指では反応させない
			m_screenRect.hitReset();
			foreach (TouchRect r in m_buttonRect)
			{
				r.hitReset();
			}
		}

		private static int textWidth(string s)
		{
			return GuiManager.defaultFont.getBBoxWidth(s);
		}

		private static int lineHeight()
		{
			// Adds four pixels to the font height. SetCalcSize and Draw both use it, so measured
			// and drawn heights match.
			return GuiManager.defaultFont.getHeight() + 4;
		}
	}
}
