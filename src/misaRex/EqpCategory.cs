namespace misaRex
{
	/// <summary>
	/// 装備一覧の区分。Hand は素手・キックの疑似アイテムに付けるカテゴリで、装備アイテムの扱い。
	/// </summary>
	public enum EqpCategory
	{
		Hand = GameDataSet.ITEM_CATEGORY_EQUIP,
	}
}
