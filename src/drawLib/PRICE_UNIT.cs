namespace drawLib
{
	/// <summary>店の値段の単位</summary>
	public enum PRICE_UNIT
	{
		NONE,			// 未設定
		MONEY,			// ゲーム内通貨
		MEDAL,			// 交換用メダル
	}
}
