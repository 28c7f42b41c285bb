namespace drawLib
{
	/// <summary>
	/// メニューの表示制限の情報。GameMenuが参照を持つだけで、項目は持たない。
	/// </summary>
	public class MenuLimitInfo
	{
	}
}
