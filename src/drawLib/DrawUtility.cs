/*
 * 描画まわりの小道具。数字バッジは画像をGuiManagerへ渡すだけで、自分では何も描かない。
 */
using miveVan;

namespace drawLib
{
	public class DrawUtility
	{
		/// <summary>演出のパラメータ(移動量とカウント)</summary>
		public class EffectParam
		{
			public int EffectMove;
			public int EffectCount;
		}

		public EffectParam m_EffectParam = new EffectParam();		// 一覧の演出
		public EffectParam m_EffectEditParam = new EffectParam();	// 編集中の演出

		/// <summary>数字バッジ(1～99)を(x,y)に描く。0以下なら何も出さない</summary>
		public static void drawNumberBadge(int num, int x, int y, int pri)
		{
			drawNumberBadge(num, x, y, pri, null, null);
		}

		/// <summary>
		/// 数字バッジを描く。parentを渡すと、画像をその子として置きっぱなしにし(GuiManagerに登録)、
		/// あとで探せるようにnameを付ける。
		/// </summary>
		public static void drawNumberBadge(int num, int x, int y, int pri, LayoutObject parent, string name)
		{
			// Zero and negative counts draw nothing, and counts above 99 show as 99, so there are
			// never more than two digits.
			if (num <= 0)
			{
				return;
			}
			if (num > 99)
			{
				num = 99;
			}
			// Two-digit numbers get the 10PLUS plate and single digits get the 9 plate.
			GuiImageIndex.IMAGE_NO plate = (num >= 10) ? GuiImageIndex.IMAGE_NO.FOOTER_BADGE_GACHA_10PLUS : GuiImageIndex.IMAGE_NO.FOOTER_BADGE_GACHA_9;
			attach(GuiManager.drawImage(plate, x, y, pri), parent, name);

			// 数字は台の中央に並べる
			string digits = num.ToString();
			int dw = GuiImage.getW(GuiImageIndex.IMAGE_NO.FOOTER_BADGE_NUM_0);
			int dh = GuiImage.getH(GuiImageIndex.IMAGE_NO.FOOTER_BADGE_NUM_0);
			// Example: a 40-pixel plate with two 10-pixel digits starts them at x + 10, which
			// centres the 20-pixel group.
			int dx = x + (GuiImage.getW(plate) - dw * digits.Length) / 2;
			int dy = y + (GuiImage.getH(plate) - dh) / 2;
			for (int i = 0; i < digits.Length; i++)
			{
				// Relies on the digit images following FOOTER_BADGE_NUM_0 in order, so the
				// character '7' maps to NUM_0 + 7.
				GuiImageIndex.IMAGE_NO digit = GuiImageIndex.IMAGE_NO.FOOTER_BADGE_NUM_0 + (digits[i] - '0');
				attach(GuiManager.drawImage(digit, dx + dw * i, dy, pri + 1), parent, name);
			}
		}

		private static void attach(SpriteObject obj, LayoutObject parent, string name)
		{
			// Without a parent, the sprites returned by drawImage are left unnamed and
			// unregistered.
			if (parent == null)
			{
				return;
			}
			obj.fromName = name;
			obj.name = name;
			obj.parent = parent;
			GuiManager.instance().addObj(obj);
		}
	}
}
