/*
 * 個数選択ダイアログ。最小～最大の範囲で数を増減し、OKかキャンセルで閉じる。
 * 操作はタッチのボタン(-10,-1,+1,+10,OK,キャンセル)。描画はGuiManagerへ渡すだけで、自分では何も描かない。
 */
using miveVan;

namespace drawLib
{
	/// <summary>
	/// Call open, then keyInput and draw each frame. Once isOpen is false, getResult and
	/// getNowValue give the outcome.
	/// </summary>
	public class UI_NumSelectDialog
	{
		/// <summary>数の種類</summary>
		public enum VALUE_TYPE
		{
			NUM_ITEM,		// アイテムの個数
		}

		public const int RESULT_CANCEL	= 0;
		public const int RESULT_OK		= 1;

		private const int DIALOG_W = 410;
		private const int DIALOG_H = 300;
		private const int BUTTON_W = 80;
		private const int BUTTON_H = 60;

		// ボタン: 増減量(0はOK/キャンセル)
		private static readonly int[] STEP = { -10, -1, 1, 10 };

		private bool		m_open = false;
		private int			m_min, m_max, m_value;
		private VALUE_TYPE	m_type;
		private long		m_itemId;			// 数を選んでいるアイテム
		private int			m_result = RESULT_CANCEL;
		private TouchRect[]	m_stepRect = new TouchRect[STEP.Length];
		private TouchRect	m_okRect, m_cancelRect;
		private int			m_x, m_y;

		/// <summary>既定値defaultValで開く(範囲min～maxに収める)</summary>
		public void open(int min, int defaultVal, int max, VALUE_TYPE type, long itemId)
		{
			m_min = min;
			// max is raised to min when it is smaller: min 5 with max 3 allows only the value 5.
			m_max = System.Math.Max(min, max);
			// Clamps the default into range: min 1, default 0 and max 10 start at 1.
			m_value = System.Math.Max(m_min, System.Math.Min(defaultVal, m_max));
			m_type = type;
			m_itemId = itemId;
			// Reset here so that closing through close() reads as cancel.
			m_result = RESULT_CANCEL;
			m_open = true;

			m_x = (LayoutObject.VirtualScrWidth - DIALOG_W) / 2;
			m_y = (LayoutObject.VirtualScrHeight - DIALOG_H) / 2;
			// The four 80-wide step buttons are centered: (410 - 320) / 2 = 45 from the dialog's
			// left edge.
			int bx = m_x + (DIALOG_W - BUTTON_W * STEP.Length) / 2;
			for (int i = 0; i < STEP.Length; i++)
			{
				m_stepRect[i] = new TouchRect("NumSelectStep" + i, null);
				m_stepRect[i].setPos(bx + BUTTON_W * i, m_y + 120, BUTTON_W, BUTTON_H);
				m_stepRect[i].hitReset();
			}
			m_okRect = new TouchRect("NumSelectOk", null);
			// OK and cancel are each 150 wide, with a 10-pixel gap on either side of the center,
			// 220 below the dialog top.
			m_okRect.setPos(m_x + DIALOG_W / 2 - BUTTON_W * 2, m_y + DIALOG_H - BUTTON_H - 20, BUTTON_W * 2 - 10, BUTTON_H);
			m_okRect.hitReset();
			m_cancelRect = new TouchRect("NumSelectCancel", null);
			m_cancelRect.setPos(m_x + DIALOG_W / 2 + 10, m_y + DIALOG_H - BUTTON_H - 20, BUTTON_W * 2 - 10, BUTTON_H);
			m_cancelRect.hitReset();
		}

		public bool isOpen()
		{
			return m_open;
		}

		/// <summary>キャンセル扱いで閉じる</summary>
		public void close()
		{
			m_open = false;
		}

		/// <summary>閉じて状態を消す</summary>
		public void cleanup()
		{
			close();
			m_result = RESULT_CANCEL;
			m_value = 0;
			m_itemId = 0;
		}

		/// <summary>閉じたときの結果(RESULT_OK/RESULT_CANCEL)</summary>
		public int getResult()
		{
			return m_result;
		}

		public int getNowValue()
		{
			return m_value;
		}

		/// <summary>ボタンのタッチを見る</summary>
		public void keyInput()
		{
			if (!m_open)
			{
				return;
			}
			for (int i = 0; i < STEP.Length; i++)
			{
				if (m_stepRect[i].hitCheck() == TouchRect.HIT_RELEASE)
				{
					// Every step button is checked and each result is clamped: 7 with max 10 and
					// +10 gives 10.
					m_value = System.Math.Max(m_min, System.Math.Min(m_value + STEP[i], m_max));
				}
			}
			// OK is checked first; in a frame where OK fires, the cancel rectangle is not checked.
			if (m_okRect.hitCheck() == TouchRect.HIT_RELEASE)
			{
				m_result = RESULT_OK;
				m_open = false;
			}
			else if (m_cancelRect.hitCheck() == TouchRect.HIT_RELEASE)
			{
				m_result = RESULT_CANCEL;
				m_open = false;
			}
		}

		/// <summary>今の数とボタンの文字をGuiManagerへ渡す</summary>
		public void draw(Graphics g, int pri)
		{
			if (!m_open || g == null)
			{
				return;
			}
			GuiManager.setColor(Graphics.getColorOfRGB(255, 255, 255));
			// Shows current/maximum, anchored at the center 60 below the dialog top.
			GuiManager.drawString(new wrap.String(m_value + "/" + m_max), m_x + DIALOG_W / 2, m_y + 60, pri, GuiManager.ANC_CC);
			for (int i = 0; i < STEP.Length; i++)
			{
				// Positive steps get a plus sign, giving the labels -10, -1, +1 and +10.
				m_stepRect[i].msgDraw(new wrap.String((STEP[i] > 0 ? "+" : "") + STEP[i]), Graphics.getColorOfRGB(255, 255, 255), 20, 20, pri + 1);
			}
			m_okRect.msgDraw(util.Util.getGameMessage(20), Graphics.getColorOfRGB(255, 255, 255), 20, 20, pri + 1);
			m_cancelRect.msgDraw(util.Util.getGameMessage(44), Graphics.getColorOfRGB(255, 255, 255), 20, 20, pri + 1);
		}
	}
}
