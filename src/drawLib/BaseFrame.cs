namespace drawLib
{
	/// <summary>
	/// 描画の代役: 枠・飾り線の部品を GuiManager に置く。飾り線はページ最初の線 (種類0) が BOSS_DECORATION_LINE、
	/// それ以外が MARK_LINE。
	/// </summary>
	public static class BaseFrame
	{
		private static GuiImageIndex.IMAGE_NO lineImage(int lineType)
		{
			return lineType == 0 ? GuiImageIndex.IMAGE_NO.BOSS_DECORATION_LINE : GuiImageIndex.IMAGE_NO.MARK_LINE;
		}

		// アイコンの下地
		public static void iconBaseDraw(int x, int y, int pri)
		{
			GuiManager.drawImage(GuiImageIndex.IMAGE_NO.ICON_OTHER_BASE1, x, y, pri);
		}

		public static int getDrawLineDecorationSizeY(int lineType)
		{
			return GuiImage.getH(lineImage(lineType));
		}

		// 幅 w の飾り線を (x, y) から高さ h の行の中央に置く
		public static void drawLineDecoration(int x, int y, int w, int h, int lineType, int pri)
		{
			GuiImageIndex.IMAGE_NO img = lineImage(lineType);
			int iw = GuiImage.getW(img);
			miveVan.SpriteObject s = GuiManager.drawImage(img, x, y, pri);
			s.setPosition(x + w / 2f, y + h / 2f);
			if (iw > 0) s.setScale((float)w / iw, 1f);
		}
	}
}
