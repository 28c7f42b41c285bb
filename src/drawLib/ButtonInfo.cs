namespace drawLib
{
	/// <summary>
	/// アイテム一覧ダイアログのボタン1つ分の情報。ダイアログが配列を持つだけで、項目は持たない。
	/// </summary>
	public class ButtonInfo
	{
	}
}
