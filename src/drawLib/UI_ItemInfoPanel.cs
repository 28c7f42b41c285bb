/*
 * アイテム一覧ダイアログ・アイテムウィンドウの、選んだアイテムの情報欄。押している間は左右スライドを
 * 止めるため、押されているかを返す。装備を着せた自分のキャラクターのプレビュー(回転できる)を持つ。
 * 描画は名前と取引状態の文字をGuiManagerへ渡すだけで、自分では何も描かない。
 */
using miveVan;

namespace drawLib
{
	public class UI_ItemInfoPanel
	{
		/// <summary>情報欄のキャラクタープレビュー。左右キーと横ドラッグで向きを変える</summary>
		public class UICharacter3D
		{
			private const int KEY_LEFT		= 1;
			private const int KEY_RIGHT		= 2;
			private const float KEY_STEP	= 15.0f;	// キー1回の回転(度)
			private const float DRAG_RATE	= 1.0f;		// ドラッグ1単位の回転(度)

			/// <summary>
			/// Kept in the range 0 to 360 by turn.
			/// </summary>
			private float	m_rotate = 0.0f;		// 向き(度、0～360。描画系が使う)
			private bool	m_dragging = false;
			private float	m_lastX;

			public void keyEventProceed(util.MultiKeyInput mkeyInput)
			{
				// Each key gives one 15-degree step per call whenever either the repeat check or
				// the single-press check reports it.
				if (mkeyInput.repeatCheckKey(KEY_LEFT) || mkeyInput.oneCheckKey(KEY_LEFT))
				{
					turn(-KEY_STEP);
				}
				if (mkeyInput.repeatCheckKey(KEY_RIGHT) || mkeyInput.oneCheckKey(KEY_RIGHT))
				{
					turn(KEY_STEP);
				}
				float x, y;
				bool down = TouchRect.getTouch(out x, out y);
				// While held, the preview turns by the horizontal distance moved since the
				// previous call. The first frame of a press only records x, so the preview does
				// not jump.
				if (down && m_dragging)
				{
					turn((x - m_lastX) * DRAG_RATE);
				}
				m_dragging = down;
				m_lastX = x;
			}

			private void turn(float deg)
			{
				// Wraps into [0,360). Example: from 5 degrees with a -15 step, -10 % 360 is -10 in
				// C#, adding 360 gives 350, and the final % leaves 350.
				m_rotate = ((m_rotate + deg) % 360.0f + 360.0f) % 360.0f;
			}
		}

		// 取引状態の文言
		private const int MSG_TRADE_OK	= 2725;		// 取引できる
		private const int MSG_TRADE_NG	= 2726;		// 取引できない

		private TouchRect		m_rect;
		private UICharacter3D	m_character = new UICharacter3D();

		/// <summary>parentからの(x,y)にw×hの情報欄を置く</summary>
		public UI_ItemInfoPanel(LayoutObject parent, int x, int y, int w, int h)
		{
			m_rect = new TouchRect("ItemInfoPanel", parent);
			m_rect.setPos(x, y, w, h);
		}

		/// <summary>アイテムの取引状態の文言</summary>
		public static wrap.String getTradeStateString(misaRex.ItemDataSet item)
		{
			return util.Util.getGameMessage(item.isPresentable() ? MSG_TRADE_OK : MSG_TRADE_NG);
		}

		/// <summary>キャラクタープレビュー(後始末の後はnull)</summary>
		public UICharacter3D getUICharacter3D()
		{
			return m_character;
		}

		/// <summary>情報欄が押されている</summary>
		public bool isPushing()
		{
			// The null check makes the panel report "not pressed" after cleanup.
			return m_rect != null && m_rect.isPushing();
		}

		/// <summary>アイテムの名前と取引状態をGuiManagerへ渡す</summary>
		public void draw(misaRex.ItemDataSet item, int pri)
		{
			if (m_rect == null || item == null)
			{
				return;
			}
			// Both lines are drawn white, at offsets (10,10) and (10,40) inside the rect.
			m_rect.msgDraw(item.getName(), Graphics.getColorOfRGB(255, 255, 255), 10, 10, pri);
			m_rect.msgDraw(getTradeStateString(item), Graphics.getColorOfRGB(255, 255, 255), 10, 40, pri);
		}

		/// <summary>後始末</summary>
		public void cleanup()
		{
			m_rect = Delete.delete_TouchRect(m_rect);
			// After this, getUICharacter3D returns null, so callers must check its result.
			m_character = null;
		}
	}
}
