namespace misaRex
{
	/// <summary>
	/// 装備品の鍛冶 (強化) ウインドウの、呼び出し元が使う部分: レア度から印の番号への変換と開き方。
	/// </summary>
	public class CReinforceWindow
	{
		// 開き方
		public enum Param
		{
			ForgingMaterialFromEquip = 1,		// 装備画面から素材選択で開く
		}

		// レア度の印 (ITEM_RARE_MARK_N から EX の11個) のうち、売却などで警告する最初の印 (R)
		public const int RARE_WARNING_INDEX = GuiImageIndex.IMAGE_NO.ITEM_RARE_MARK_R - GuiImageIndex.IMAGE_NO.ITEM_RARE_MARK_START;

		// レアID (1:N ... 11:EX、0はなし) -> 印の番号 (0～10)。レア度がなければ -1
		public int getRareImageId(int rareId)
		{
			return drawLib.DrawItemUtility.getRareImageId(rareId);
		}
	}
}
