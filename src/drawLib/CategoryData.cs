/*
 * Plain record for one item-list category, holding the item kind, equip slot, filter bit and name
 * message ID given to the constructor.
 */
namespace drawLib
{
	/// <summary>
	/// アイテム一覧のカテゴリ1つ分。アイテム種別・装備部位・フィルタのビット・名前のメッセージID。
	/// </summary>
	public class CategoryData
	{
		public int m_itemCategory;		// アイテム種別(GameDataSet.ITEM_CATEGORY_*)
		public int m_equipCategory;		// 装備部位(255なら部位を問わない)
		public int m_filterBit;			// UI_ItemListDialog.CATEGORY_FILTER_BIT_*
		public int m_nameId;			// 名前のメッセージID

		public CategoryData(int itemCategory, int equipCategory, int filterBit, int nameId)
		{
			m_itemCategory = itemCategory;
			m_equipCategory = equipCategory;
			m_filterBit = filterBit;
			m_nameId = nameId;
		}
	}
}
