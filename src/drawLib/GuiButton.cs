/*
 * 画像と文字を持つボタンのスプライト。押している間は押下画像に切り替わる見た目を持つ。
 * 描画は描画系の代役が受け持ち、ここでは何も描かない。
 */
using miveVan;

namespace drawLib
{
	public class GuiButton : SpriteObject
	{
		private GuiImageIndex.IMAGE_NO	m_normalImage;
		private GuiImageIndex.IMAGE_NO	m_pushImage;
		private string					m_text;
		private int						m_fontSize;
		private bool					m_toggle;		// 押すたびにON/OFFする
		private bool					m_enable;		// 押せる

		/// <summary>
		/// The sprite's source region, its size and its renderer all come from the normal image's
		/// entry, so the button starts out showing the normal image.
		/// </summary>
		public GuiButton(GuiImageIndex.IMAGE_NO normalImage, GuiImageIndex.IMAGE_NO pushImage, int x, int y,
						 string text, int fontSize, bool toggle, bool enable) : base("GuiButton")
		{
			m_normalImage = normalImage;
			m_pushImage = pushImage;
			m_text = text;
			m_fontSize = fontSize;
			m_toggle = toggle;
			m_enable = enable;
			name = "GuiButton";
			setUV(GuiImage.getX(normalImage), GuiImage.getY(normalImage));
			setWH(GuiImage.getW(normalImage), GuiImage.getH(normalImage));
			renderer = GuiManager.GetUiImage(GuiImage.getImageFileNo(normalImage)).renderer;
			setPosition(x, y);
			// Each button is passed to GuiManager's addObj as soon as it is built, so creating one
			// is enough to register it.
			GuiManager.instance().addObj(this);
		}
	}
}
