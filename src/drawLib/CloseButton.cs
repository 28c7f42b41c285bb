/*
 * サブウィンドウの閉じる/戻るボタン。判定はTouchRect、描画はGuiManagerへ渡すだけ(自分では描かない)。
 */
using miveVan;

namespace drawLib
{
	public class CloseButton
	{
		/// <summary>
		/// Null before setup and after delete; pushCheck then returns false and draw does nothing.
		/// </summary>
		private TouchRect m_rect;

		/// <summary>左端をxに置く</summary>
		public void setup(LayoutObject baseObj, int x, int y)
		{
			int w = GuiImage.getW(GuiImageIndex.IMAGE_NO.SUBWIN_CLOSE);
			int h = GuiImage.getH(GuiImageIndex.IMAGE_NO.SUBWIN_CLOSE);
			m_rect = new TouchRect("CloseButton", baseObj);
			m_rect.setPos(x, y, w, h);
		}

		/// <summary>右端をxに置く</summary>
		public void setupRight(LayoutObject baseObj, int x, int y)
		{
			// Shifts x left by the image width; for example, x 380 with a 40-pixel image puts the
			// left edge at 340.
			setup(baseObj, x - GuiImage.getW(GuiImageIndex.IMAGE_NO.SUBWIN_CLOSE), y);
		}

		/// <summary>後始末(Delete.delete_CloseButtonから)</summary>
		public void delete()
		{
			m_rect = Delete.delete_TouchRect(m_rect);
		}

		/// <summary>押されて離された</summary>
		public bool pushCheck()
		{
			// Only a release counts as a push, so merely holding the button never triggers it.
			return m_rect != null && m_rect.hitCheck() == TouchRect.HIT_RELEASE;
		}

		/// <summary>type 0:閉じる 1:戻る。押している間は押下画像</summary>
		public void draw(int type)
		{
			if (m_rect == null)
			{
				return;
			}
			bool push = m_rect.isPushing();
			GuiImageIndex.IMAGE_NO image;
			if (type == 0)
			{
				image = push ? GuiImageIndex.IMAGE_NO.SUBWIN_CLOSE_SEL : GuiImageIndex.IMAGE_NO.SUBWIN_CLOSE;
			}
			else
			{
				image = push ? GuiImageIndex.IMAGE_NO.SUBWIN_BACK_SEL : GuiImageIndex.IMAGE_NO.SUBWIN_BACK;
			}
			// Drawn through the touch rectangle at offset 0,0, so the image follows the
			// rectangle's position.
			m_rect.imageDraw(image, 0, 0, 0);
		}
	}
}
