/*
 * アイテム一覧ダイアログの、選んだアイテムの情報欄。押している間は左右スライドを止めるため、
 * 押されているかを返す。描画は名前と取引状態の文字をGuiManagerへ渡すだけで、自分では何も描かない。
 */
using miveVan;

namespace drawLib
{
	public class UI_ItemInfoPanel
	{
		// 取引状態の文言
		private const int MSG_TRADE_OK	= 2725;		// 取引できる
		private const int MSG_TRADE_NG	= 2726;		// 取引できない

		private TouchRect m_rect;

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

		/// <summary>情報欄が押されている</summary>
		public bool isPushing()
		{
			return m_rect != null && m_rect.isPushing();
		}

		/// <summary>アイテムの名前と取引状態をGuiManagerへ渡す</summary>
		public void draw(misaRex.ItemDataSet item, int pri)
		{
			if (m_rect == null || item == null)
			{
				return;
			}
			m_rect.msgDraw(item.getName(), Graphics.getColorOfRGB(255, 255, 255), 10, 10, pri);
			m_rect.msgDraw(getTradeStateString(item), Graphics.getColorOfRGB(255, 255, 255), 10, 40, pri);
		}

		/// <summary>後始末</summary>
		public void cleanup()
		{
			m_rect = Delete.delete_TouchRect(m_rect);
		}
	}
}
