/*
 * Computes an item's link costs from its dress-up rank: the sub cost is the rank alone, the main
 * cost adds the forging level, and a null item costs 0.
 */
namespace misaRex
{
	/// <summary>
	/// ドレスアップの鍛冶ウインドウの、呼び出し元が使う部分: 開き方とリンクのコスト。
	/// リンクのコストはアイテムのドレスアップランクと鍛冶レベルから決まる。
	/// </summary>
	public class CDressUpReinforceWindow
	{
		// 開き方
		public enum Param
		{
			ForgingMaterialFromEquip = 1,		// 装備画面から素材選択で開く
		}

		// サブとしてリンクしたときに使うコスト
		public int getReinforceSettingSubCost(ItemDataSet itemDataSet)
		{
			if (itemDataSet == null)
			{
				return 0;
			}
			return itemDataSet.nDressUpRank;
		}

		// メインとしてリンクしたときのコストの上限 (鍛冶レベルの分だけ増える)
		public int getReinforceSettingMainCost(ItemDataSet itemDataSet)
		{
			if (itemDataSet == null)
			{
				return 0;
			}
			// For example, rank 3 with forging level 2 gives a main cost of 5, against a sub cost
			// of 3.
			return itemDataSet.nDressUpRank + itemDataSet.nDressUpReinforceLv;
		}
	}
}
